/*
 * Checks the screen-fitting components against a 1280 × 640 design size. Each test sets a
 * resolution on the static Screen, adds a component to a fresh object and reads the layout right
 * after AddComponent, with no frame run. SceneTest's constructor resets the scene and sets a 2560
 * × 1440 screen. Tests that do not call SetResolution therefore run at 16:9, which is narrower
 * than the 2:1 design. The expected numbers come from matching whichever design side fits more
 * tightly.
 */
using MiveVo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdaptiveTests : SceneTest
{
    /// <summary>
    /// At 2560 × 1440 the ratio is 1.78, under 2, so the scaler matches width (0). At 2400 × 1080
    /// the ratio is 2.22, over 2, so it matches height (1).
    /// </summary>
    [Theory]
    [InlineData(2560, 1440, 0)]
    [InlineData(2400, 1080, 1)]
    public void UGUIAdaptive_SetsScalerByScreenRatio(int width, int height, float match)
    {
        Screen.SetResolution(width, height, true);
        var canvas = new GameObject("Canvas");
        CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<UGUIAdaptive>();
        Assert.Equal(new Vector2(1280, 640), scaler.referenceResolution);
        Assert.Equal(100, scaler.referencePixelsPerUnit);
        Assert.Equal(match, scaler.matchWidthOrHeight);
        Assert.True(canvas.activeSelf);
    }

    /// <summary>
    /// The null-conditional returns null for a bar that was never created, which the Assert.Null
    /// checks depend on.
    /// </summary>
    static RectTransform Bar(RectTransform canvas, string name) =>
        (RectTransform)GameObject.Find("Canvas/FillRect/" + name)?.transform;

    [Fact]
    public void FillCanvasRootAdaptive_TallerScreen_BarsTopAndBottom()
    {
        RectTransform canvas = NewRect("Canvas", null);
        canvas.gameObject.AddComponent<FillCanvasRootAdaptive>();
        // At 2560 × 1440 a 1280-wide canvas is 1280 / 1.778 = 720 tall. The 80 units above the 640
        // design height split into two 40-unit bars.
        Assert.Equal(new Vector2(1280, 40), Bar(canvas, "topTF").sizeDelta);
        Assert.Equal(new Vector2(1280, 40), Bar(canvas, "bottomTF").sizeDelta);
        Assert.Equal(1, Bar(canvas, "topTF").anchorMin.y);
        Assert.Null(Bar(canvas, "leftTF"));
        Assert.Null(Bar(canvas, "rightTF"));
    }

    [Fact]
    public void FillCanvasRootAdaptive_WiderScreen_BarsLeftAndRight()
    {
        Screen.SetResolution(2400, 1080, true);
        RectTransform canvas = NewRect("Canvas", null);
        canvas.gameObject.AddComponent<FillCanvasRootAdaptive>();
        // At 2400 × 1080 a 640-high canvas is 640 × 2.222 = 1422.22 wide. The 142.22 units past
        // 1280 split into two bars of 71.11.
        Assert.Equal(71.11f, Bar(canvas, "leftTF").sizeDelta.x, 2);
        Assert.Equal(640, Bar(canvas, "rightTF").sizeDelta.y);
        Assert.Equal(1, Bar(canvas, "rightTF").anchorMax.x);
        Assert.Null(Bar(canvas, "topTF"));
        Assert.Null(Bar(canvas, "bottomTF"));
    }

    [Fact]
    public void SafeAreaAdaptive_InsetsPanelBySafeArea()
    {
        Screen.SetResolution(2400, 1080, true);
        Screen.safeArea = new Rect(100, 0, 2200, 1080);
        RectTransform panel = NewRect("Panel", null);
        panel.gameObject.AddComponent<SafeAreaAdaptive>();
        Assert.Equal(Vector2.one, panel.anchorMax);
        // The canvas scale is 1080 / 640 = 1.6875. The 100-pixel safe-area inset on each side
        // becomes 100 / 1.6875 = 59.26 units, applied as offsets on stretched anchors.
        Assert.Equal(59.26f, panel.offsetMin.x, 2);
        Assert.Equal(-59.26f, panel.offsetMax.x, 2);
        Assert.Equal(0, panel.offsetMin.y);
    }

    /// <summary>
    /// 1.125 is 2 / 1.778 for 2560 × 1440, and 1.1111 is 2.222 / 2 for 2400 × 1080. In both cases
    /// it is the larger ratio over the smaller, measured against the 2:1 design.
    /// </summary>
    [Theory]
    [InlineData(2560, 1440, 1.125f)]
    [InlineData(2400, 1080, 1.1111f)]
    public void TransformAdaptive_ScalesByRatioDistance(int width, int height, float scale)
    {
        Screen.SetResolution(width, height, true);
        var go = new GameObject("Model");
        go.AddComponent<TransformAdaptive>();
        Assert.Equal(scale, go.transform.localScale.x, 4);
        Assert.Equal(scale, go.transform.localScale.z, 4);
    }

    /// <summary>
    /// Builds a 10 × 10 image offset by (5, 5), so a test can tell whether UIBGAdaptive resized and
    /// recentred it or left it alone. The 1 × 1 texture only carries a sprite rect of the given
    /// size.
    /// </summary>
    static RectTransform Background(Image.Type type, float spriteWidth, float spriteHeight)
    {
        RectTransform rect = NewRect("Background", null);
        rect.sizeDelta = new Vector2(10, 10);
        rect.anchoredPosition = new Vector2(5, 5);
        Image image = rect.gameObject.AddComponent<Image>();
        image.type = type;
        image.sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, spriteWidth, spriteHeight), Vector2.zero);
        rect.gameObject.AddComponent<UIBGAdaptive>();
        return rect;
    }

    [Fact]
    public void UIBGAdaptive_SimpleImage_NativeSizeScaledToCover()
    {
        // The canvas is 1280 × 720 here. A 1280 × 700 sprite at native size is 20 short in height,
        // so it is scaled by 720 / 700 = 1.0286 to cover and moved to the centre.
        RectTransform rect = Background(Image.Type.Simple, 1280, 700);
        Assert.Equal(new Vector2(1280, 700), rect.sizeDelta);
        Assert.Equal(Vector2.zero, rect.anchoredPosition);
        Assert.Equal(1.0286f, rect.localScale.x, 4);
    }

    [Fact]
    public void UIBGAdaptive_SlicedOrLargeEnough_IsLeftAlone()
    {
        RectTransform sliced = Background(Image.Type.Sliced, 1280, 700);
        Assert.Equal(new Vector2(10, 10), sliced.sizeDelta);
        Assert.Equal(new Vector2(5, 5), sliced.anchoredPosition);
        // At native size, 1400 × 800 already covers 1280 × 720, so the scale stays 1.
        RectTransform large = Background(Image.Type.Simple, 1400, 800);
        Assert.Equal(new Vector2(1400, 800), large.sizeDelta);
        Assert.Equal(Vector3.one, large.localScale);
    }
}
