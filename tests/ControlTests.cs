/*
 * Drives the small controls through the calls Unity would make: a gizmo pass via SendMessage,
 * pointer events called directly with a hand-made PointerEventData, and Host.Frame for Start and
 * Update. The slider and joystick tests feed only a delta, which the Slider in stubs/UI.cs adds
 * straight to its value, so expected values are plain ratios and sums. The toggle tests build the
 * object inactive so private fields can be set before Awake, as scene data would be.
 */
using System.Collections.Generic;
using MiveVo;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ControlTests : SceneTest
{
    [Fact]
    public void CircleLayout_GizmoPass_PutsChildrenOnTheCircle()
    {
        var go = new GameObject("Circle");
        CircleLayout layout = go.AddComponent<CircleLayout>();
        layout.radius = 2;
        // With Angle 90 the four children sit a quarter turn apart, starting on the +x axis at
        // radius 2: (2, 0), (0, 2), (-2, 0), (0, -2).
        layout.Angle = 90;
        for (int i = 0; i < 4; i++) new GameObject("Child").transform.SetParent(go.transform, false);
        // The layout is read right after this gizmo call, with no frame run.
        go.SendMessage("OnDrawGizmos");
        Assert.Equal(4, layout.ChildCount);
        float[,] expected = { { 2, 0 }, { 0, 2 }, { -2, 0 }, { 0, -2 } };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(expected[i, 0], go.transform.GetChild(i).localPosition.x, 2);
            Assert.Equal(expected[i, 1], go.transform.GetChild(i).localPosition.y, 2);
        }
    }

    static DragSlider NewSlider()
    {
        RectTransform rect = NewRect("Slider", null);
        // 200 wide, so a 50-unit drag moves a 0 to 1 slider by 50 / 200 = 0.25.
        rect.sizeDelta = new Vector2(200, 20);
        return rect.gameObject.AddComponent<DragSlider>();
    }

    [Fact]
    public void DragSlider_Drag_MovesValueAndReachesEachCallback()
    {
        DragSlider slider = NewSlider();
        var calls = new List<string>();
        slider.OnBeginDragDel = e => calls.Add("begin");
        // The callback reads slider.value, so the "drag 0.25" entry shows it runs after the value
        // has moved.
        slider.OnDragDel = e => calls.Add("drag " + slider.value);
        slider.OnEndDragDel = e => calls.Add("end");
        var drag = new PointerEventData { delta = new Vector2(50, 0) };
        slider.OnBeginDrag(drag);
        slider.OnDrag(drag);
        slider.OnEndDrag(drag);
        Assert.Equal(new[] { "begin", "drag 0.25", "end" }, calls);
    }

    [Fact]
    public void DragSlider_WithoutCallbacks_StillDrags()
    {
        DragSlider slider = NewSlider();
        var drag = new PointerEventData { delta = new Vector2(50, 0) };
        slider.OnBeginDrag(drag);
        slider.OnDrag(drag);
        slider.OnEndDrag(drag);
        Assert.Equal(0.25f, slider.value, 4);
    }

    [Fact]
    public void CircleJoystick_KnobFollowsInsideTheCircle_AndIsClampedOutside()
    {
        RectTransform rect = NewRect("Joystick", null);
        rect.sizeDelta = new Vector2(200, 200);
        CircleJoystick joystick = rect.gameObject.AddComponent<CircleJoystick>();
        joystick.content = NewRect("Knob", rect);
        // This frame runs after the knob is assigned, so the joystick's Start sees it.
        Host.Frame(1 / 60f);
        joystick.OnDrag(new PointerEventData { delta = new Vector2(30, 40) });
        Assert.Equal(new Vector2(30, 40), joystick.content.anchoredPosition);
        // The knob would reach (300, 400), 500 from the centre. Clamped to the 100 radius of the
        // 200-wide circle along the same direction, it lands at (60, 80).
        joystick.OnDrag(new PointerEventData { delta = new Vector2(270, 360) });
        Assert.Equal(60, joystick.content.anchoredPosition.x, 3);
        Assert.Equal(80, joystick.content.anchoredPosition.y, 3);
    }

    /// <summary>A UIToggle loaded with the given art, as a scene sets it before Awake.</summary>
    static UIToggle NewToggle(GameObject onArt, GameObject offArt)
    {
        var go = new GameObject("Toggle");
        // Inactive, so AddComponent delays Awake until SetActive(true), after SetField has filled
        // onObj and reOnObj.
        go.SetActive(false);
        UIToggle toggle = go.AddComponent<UIToggle>();
        SetField(toggle, "onObj", onArt);
        SetField(toggle, "reOnObj", offArt);
        go.SetActive(true);
        return toggle;
    }

    [Fact]
    public void UIToggle_SwitchesArt_UntilDestroyed()
    {
        GameObject onArt = new GameObject("On"), offArt = new GameObject("Off");
        UIToggle toggle = NewToggle(onArt, offArt);
        toggle.toggle.isOn = true;
        Assert.True(onArt.activeSelf);
        Assert.False(offArt.activeSelf);
        toggle.toggle.isOn = false;
        Assert.False(onArt.activeSelf);
        Assert.True(offArt.activeSelf);
        // After Destroy the toggle must stop switching the art, so onArt stays off when isOn goes
        // back to true.
        Object.Destroy(toggle.gameObject);
        toggle.toggle.isOn = true;
        Assert.False(onArt.activeSelf);
    }

    [Fact]
    public void UIToggle_WithArtMissing_ChangesNothing()
    {
        var onArt = new GameObject("On");
        UIToggle toggle = NewToggle(onArt, null);
        toggle.toggle.isOn = true;
        toggle.toggle.isOn = false;
        // With reOnObj null, neither change touches onArt, which stays active as it was created.
        Assert.True(onArt.activeSelf);
    }

    [Fact]
    public void UIBtnData_Awake_SetsButtonDefaults()
    {
        UIBtnData data = new GameObject("Button").AddComponent<UIBtnData>();
        Assert.Equal(UIDataType.UIBtn, data.uiType);
        Assert.Equal(UIDataSoundType.ui_10000, data.soundType);
        Assert.True(data.isNeedPlaySound);
    }
}
