/*
 * Exercises CurveScroll, which bends a horizontal ScrollRect's items along an arc and keeps their
 * height and tilt in step with the scroll. BuildCurve builds the whole hierarchy by hand, runs one
 * frame and only then adds CurveScroll. What it finds at Awake is therefore the grid and the items
 * already built. Positions are checked against CurveScroll.slerp between the arc ends at x = 0 and
 * x = 1000. Content width is checked against the 180-wide cells and 20 spacing. Tweens and test
 * mode are stepped with Frames at 1/60 s.
 */
using MiveVo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CurveScrollTests : SceneTest
{
    /// <summary>
    /// A CurveScroll whose viewport is 1000 wide at the origin of a canvas of scale 1, with cells 180
    /// wide and spacing 20; its CenterOffset puts the arc's ends at x = 0 and x = 1000.
    /// </summary>
    static CurveScroll BuildCurve(int items)
    {
        // The [UI]/UIRoot/UICanvas chain is the path under which the AddGameObject test finds the
        // card.
        RectTransform canvas = NewRect("UICanvas", NewRect("UIRoot", new GameObject("[UI]").transform));
        RectTransform rect = NewRect("Curve", canvas);
        ScrollRect scroll = rect.gameObject.AddComponent<ScrollRect>();
        scroll.viewport = NewRect("Viewport", rect);
        scroll.viewport.sizeDelta = new Vector2(1000, 300);
        scroll.content = NewRect("Content", scroll.viewport);
        GridLayoutGroup grid = scroll.content.gameObject.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(180, 180);
        grid.spacing = new Vector2(20, 0);
        for (int i = 0; i < items; i++)
            NewRect("Item", NewRect("CurveContainer", NewRect("Offset_X", NewRect("ItemParent", scroll.content))));
        Host.Frame(1 / 60f);
        CurveScroll curve = rect.gameObject.AddComponent<CurveScroll>();
        curve.SlerpValue = 10;
        curve.angle = 30;
        curve.CenterOffset = new Vector3(500, 0, 0);
        return curve;
    }

    static readonly Vector3 Right = new Vector3(1000, 0, 0);

    static void AssertOnArc(CurveScroll curve)
    {
        foreach (RectTransform item in curve.ActiveList)
        {
            Transform container = item.GetChild(0).GetChild(0);
            // World x over 1000 gives progress along the arc. For example, the first centre at x =
            // 90 is at 0.09, where the expected tilt is (0.09 - 0.5) × 30 = -12.3 degrees.
            float progress = container.position.x / Right.x;
            // Height is compared, to one decimal place, with the slerp point at the same progress.
            Assert.Equal(CurveScroll.slerp(Vector3.zero, Right, progress, false, curve.SlerpValue).y, container.position.y, 1);
            if (progress < 1)
                Assert.Equal((progress - 0.5f) * curve.angle, container.localEulerAngles.z, 2);
        }
    }

    [Fact]
    public void CurveScroll_SizesContent_AndBendsItemsOnStartAndOnScroll()
    {
        CurveScroll curve = BuildCurve(8);
        Host.Frame(1 / 60f);
        // 8 cells and 7 gaps: 8 × 180 + 7 × 20 = 1580.
        Assert.Equal(8 * 180 + 7 * 20, curve.Content.sizeDelta.x);
        // Five 200-unit cell-plus-gap slots fit the 1000-wide viewport.
        Assert.Equal(5, curve.CanViewNum);
        AssertOnArc(curve);
        Transform first = curve.ActiveList[0].GetChild(0).GetChild(0);
        // The first cell's centre is half a cell, 90, from the content's left edge.
        Assert.Equal(90, first.position.x, 2);
        // The ScrollRect setter in stubs/UI.cs moves the content by -0.5 × (1580 - 1000) = -290
        // and fires onValueChanged at once. The items must therefore be re-bent by the listener
        // without another frame.
        curve.scroll.horizontalNormalizedPosition = 0.5f;
        Assert.Equal(90 - 290, first.position.x, 2);
        AssertOnArc(curve);
    }

    [Fact]
    public void CurveScroll_AddShowAndRemoveGameObject()
    {
        CurveScroll curve = BuildCurve(0);
        GameObject card = new GameObject("Card"), other = new GameObject("Other");
        GameObject wrapper = curve.AddGameObject(card);
        curve.AddGameObject(other);
        Assert.Same(wrapper, curve.GetParentBySub(card));
        Assert.Same(card, GameObject.Find("[UI]/UIRoot/UICanvas/Curve/Viewport/Content/ItemParent/Offset_X/CurveContainer/Card"));
        Assert.Equal(2, curve.ActiveList.Count);
        // Two cells and one gap: 2 × 180 + 20 = 380. Hiding one card leaves 180, and showing it
        // again restores 380.
        Assert.Equal(380, curve.Content.sizeDelta.x);

        curve.ShowGameObject(card, false);
        Assert.False(wrapper.activeSelf);
        Assert.Equal(180, curve.Content.sizeDelta.x);
        curve.ShowGameObject(card);
        Assert.Equal(380, curve.Content.sizeDelta.x);

        // Removing detaches the wrapper from the content and drops it from both lists.
        curve.RemoveGameObject(card);
        Assert.Null(wrapper.transform.parent);
        Assert.DoesNotContain((RectTransform)wrapper.transform, curve.ActiveList);
        Assert.Single(curve.AllItemList);
        Assert.Equal(180, curve.Content.sizeDelta.x);
    }

    [Fact]
    public void CurveScroll_RemoveGameObject_KeepsTheItemsThatTheContentHeldAtAwake()
    {
        CurveScroll curve = BuildCurve(1);
        RectTransform held = curve.ActiveList[0];
        GameObject card = new GameObject("Card");
        curve.AddGameObject(card);
        curve.RemoveGameObject(card);
        // The item built before Awake stays in ActiveList after an added card is removed.
        Assert.Equal(new[] { held }, curve.ActiveList);
    }

    [Fact]
    public void CurveScroll_ShowTween_SlidesItemsInOverOneSecond()
    {
        CurveScroll curve = BuildCurve(2);
        Host.Frame(1 / 60f);
        Transform offset = curve.ActiveList[0].GetChild(0);
        // The offset starts 1200 to the right and moves linearly to 0 over one second. After 30
        // frames of 1/60 s it is halfway, at 600; after 61 frames it has arrived.
        curve.ShowTween();
        Assert.Equal(1200, offset.localPosition.x);
        Frames(30);
        Assert.Equal(600, offset.localPosition.x, 0);
        Frames(31);
        Assert.Equal(0, offset.localPosition.x);
    }

    [Fact]
    public void CurveScroll_TestMode_AddsSlidingCopies_AndKeyARemovesTheFirstEachPress()
    {
        CurveScroll curve = BuildCurve(0);
        // Test mode makes TestCount copies of Test on the next frame and slides them in from the
        // right; 90 frames bring them to rest.
        curve.IsTest = true;
        curve.TestCount = 3;
        curve.Test = NewRect("Test", null).gameObject;
        Host.Frame(1 / 60f);
        Assert.Equal(3, curve.ActiveList.Count);
        Transform offset = curve.ActiveList[0].GetChild(0);
        Assert.InRange(offset.localPosition.x, 1400, 1500);
        Frames(90);
        Assert.Equal(0, offset.localPosition.x);

        RectTransform first = curve.ActiveList[0], second = curve.ActiveList[1];
        // Each release of A removes the current first item. One press makes the old second item
        // first; a second press leaves one item, 180 wide.
        Input.keysUp.Add(KeyCode.A);
        Host.Frame(1 / 60f);
        Assert.Null(first.parent);
        Assert.Equal(new[] { second, curve.ActiveList[1] }, curve.ActiveList);
        Input.keysUp.Add(KeyCode.A);
        Host.Frame(1 / 60f);
        Assert.Null(second.parent);
        Assert.Single(curve.ActiveList);
        Assert.Equal(180, curve.Content.sizeDelta.x);
    }

    /// <summary>How many listeners the scroll's onValueChanged holds.</summary>
    static int Listeners(ScrollRect scroll) => ((System.Collections.ICollection)typeof(UnityEngine.Events.UnityEvent<Vector2>)
        .GetField("calls", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(scroll.onValueChanged)).Count;

    [Fact]
    public void CurveScroll_EditorGizmoPass_DrawsTheArc()
    {
        CurveScroll curve = BuildCurve(2);
        curve.gameObject.SendMessage("OnDrawGizmos");
        // Without IsEditor the gizmo pass draws nothing.
        Assert.Empty(Gizmos.drawn);
        curve.IsEditor = true;
        // The count is taken before the pass, so any listener the pass added would show up in the
        // later assert.
        int listeners = Listeners(curve.scroll);
        curve.gameObject.SendMessage("OnDrawGizmos");
        // 102 red spheres. Index 50 is the arc at t = 0.5, and indices 100 and 101 are its ends at
        // x = 0 and x = 1000.
        Assert.Equal(102, Gizmos.drawn.Count);
        Assert.Equal(listeners, Listeners(curve.scroll));
        Assert.All(Gizmos.drawn, sphere => Assert.Equal(Color.red, sphere.color));
        Assert.Equal(CurveScroll.slerp(Vector3.zero, Right, 0.5f, false, curve.SlerpValue), Gizmos.drawn[50].center);
        Assert.Equal(Vector3.zero, Gizmos.drawn[100].center);
        Assert.Equal(Right, Gizmos.drawn[101].center);
    }
}
