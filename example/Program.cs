// Plays Unity's part for this project's components: sets the screen, builds one scene in code with
// blank placeholder art, runs its frames, delivers drags and a gizmo pass, and prints what each
// component did. Usage: dotnet run --project example -- [width height]
using System;
using System.Linq;
using System.Reflection;
using MiveVo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// With fewer than two arguments, both sizes fall back to 2560 x 1440, and text that is not a whole
// number makes int.Parse throw.
int screenWidth = args.Length > 1 ? int.Parse(args[0]) : 2560;
int screenHeight = args.Length > 1 ? int.Parse(args[1]) : 1440;
// SetResolution resets the safe area to the whole screen, so the notch must be set after this
// call.
Screen.SetResolution(screenWidth, screenHeight, true);
// At the default size, UIUtils.GetUISafeAreaAnchors turns this 100-pixel notch into insets (50, 0,
// 50, 0): height/width 1440 / 2560 = 0.5625 is above the standard 0.5, so pixels are scaled by
// 1280 / 2560 = 0.5.
Screen.safeArea = new Rect(100, 0, screenWidth - 200, screenHeight);
Console.WriteLine($"Screen {screenWidth} x {screenHeight}, notch 100 px left and right");

// The canvas and its adaptive components.
RectTransform canvas = NewRect("UICanvas", NewRect("UIRoot", new GameObject("[UI]").transform));
// World positions below the canvas are 0.01 of canvas units, and PrintCurve divides by this scale
// to report heights in canvas units.
canvas.localScale = Vector3.one * 0.01f;
CanvasScaler scaler = canvas.gameObject.AddComponent<CanvasScaler>();
canvas.gameObject.AddComponent<UGUIAdaptive>();
canvas.gameObject.AddComponent<FillCanvasRootAdaptive>();
// No Host.Frame has run yet, so this shows the scaler after the Awake calls that AddComponent made
// and before any Start.
Console.WriteLine($"UGUIAdaptive: reference {scaler.referenceResolution}, {scaler.referencePixelsPerUnit} pixels per unit, match {scaler.matchWidthOrHeight}");
// Find gives null when a name on the path is missing or the object at its end is inactive, so this
// throws unless an active FillRect exists by now.
Transform fill = GameObject.Find("[UI]/UIRoot/UICanvas/FillRect").transform;
Console.WriteLine("FillCanvasRootAdaptive: " + string.Join(", ", Enumerable.Range(0, fill.childCount).Select(fill.GetChild)
    .Select(bar => $"{bar.gameObject.name} {(bar.gameObject.activeSelf ? "on " + ((RectTransform)bar).sizeDelta : "off")}")));
RectTransform panel = NewRect("SafeArea", canvas);
panel.gameObject.AddComponent<SafeAreaAdaptive>();
Console.WriteLine($"SafeAreaAdaptive: offsetMin {panel.offsetMin}, offsetMax {panel.offsetMax}");
RectTransform background = NewRect("Background", canvas);
Image image = background.gameObject.AddComponent<Image>();
// The sprite's rect, 1280 x 700, is taller for its width than the 1280 x 640 design size.
image.sprite = Sprite.Create(new Texture2D(1280, 700), new Rect(0, 0, 1280, 700), new Vector2(0.5f, 0.5f));
background.gameObject.AddComponent<UIBGAdaptive>();
Console.WriteLine($"UIBGAdaptive: size {background.sizeDelta}, scale {background.localScale.x:0.####}");
GameObject model = new GameObject("Model");
model.AddComponent<TransformAdaptive>();
Console.WriteLine($"TransformAdaptive: scale {model.transform.localScale.x:0.####}");

// A curved list of eight items in a viewport 1000 wide.
RectTransform curveRect = NewRect("CurveScroll", canvas);
curveRect.localPosition = new Vector3(-500, 0, 0);
ScrollRect curveScrollRect = curveRect.gameObject.AddComponent<ScrollRect>();
curveScrollRect.viewport = NewRect("Viewport", curveRect);
curveScrollRect.viewport.sizeDelta = new Vector2(1000, 300);
curveScrollRect.content = NewRect("Content", curveScrollRect.viewport);
GridLayoutGroup curveGrid = curveScrollRect.content.gameObject.AddComponent<GridLayoutGroup>();
curveGrid.cellSize = new Vector2(180, 180);
curveGrid.spacing = new Vector2(20, 0);
// These fields are set after AddComponent has already run CurveScroll's Awake, so only code that
// reads them from Start on sees 10, 30 and (5, 0, 0).
CurveScroll curve = curveRect.gameObject.AddComponent<CurveScroll>();
curve.SlerpValue = 10;
curve.angle = 30;
curve.CenterOffset = new Vector3(5, 0, 0);
for (int i = 0; i < 8; i++)
    curve.AddGameObject(NewRect("Item" + i, null).gameObject);
// One frame sends Start to each active behaviour not yet started, then FixedUpdate, the tweens and
// Update, and last places the cells of each active grid.
Host.Frame(1 / 60f);
curveScrollRect.horizontalNormalizedPosition = 0;
Console.WriteLine($"CurveScroll: content width {curve.Content.sizeDelta.x}, {curve.CanViewNum} in view");
PrintCurve("at the start");
curveScrollRect.horizontalNormalizedPosition = 0.5f;
PrintCurve("scrolled to 0.5");

// A pager of three vertical pages in a viewport 800 wide.
RectTransform pager = NewRect("Pager", canvas);
ScrollRect pagerRect = pager.gameObject.AddComponent<ScrollRect>();
pagerRect.vertical = false;
pagerRect.viewport = NewRect("Viewport", pager);
pagerRect.viewport.sizeDelta = new Vector2(800, 600);
pagerRect.content = NewRect("Content", pagerRect.viewport);
GridLayoutGroup pagerGrid = pagerRect.content.gameObject.AddComponent<GridLayoutGroup>();
pagerGrid.cellSize = new Vector2(800, 600);
VHScrollRect[] pages = new VHScrollRect[3];
for (int i = 0; i < 3; i++)
{
    RectTransform pageRect = NewRect("Page" + i, pagerRect.content);
    pageRect.sizeDelta = new Vector2(800, 600);
    pages[i] = pageRect.gameObject.AddComponent<VHScrollRect>();
    pages[i].content = NewRect("Content", pageRect);
    GridLayoutGroup pageGrid = pages[i].content.gameObject.AddComponent<GridLayoutGroup>();
    pageGrid.cellSize = new Vector2(100, 100);
    pageGrid.spacing = new Vector2(10, 10);
    pageGrid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
    pageGrid.constraintCount = 2;
    for (int j = 0; j < 5 + i * 4; j++) NewRect("Item" + j, pages[i].content);
}
// ParentScroll is added after the pages exist, so its Awake, run at once by AddComponent, already
// has the three pages below it, while OnNext is assigned only after that Awake.
ParentScroll parentScroll = pager.gameObject.AddComponent<ParentScroll>();
parentScroll.OnNext = () => Console.WriteLine("ParentScroll: OnNext");
Host.Frame(1 / 60f);
parentScroll.SetChildContent();
Console.WriteLine($"ParentScroll: content width {pagerRect.content.sizeDelta.x}, page heights {string.Join(", ", pages.Select(p => p.content.sizeDelta.y))}");
Input.mousePosition = new Vector3(1200, 500, 0);
// The opening delta is almost purely sideways, and Input.mousePosition is kept at the pointer for
// code that reads the mouse instead of the event.
var sideways = new PointerEventData { position = new Vector2(1200, 500), delta = new Vector2(-30, 2) };
pages[0].OnBeginDrag(sideways);
sideways.delta = new Vector2(-300, 0);
pages[0].OnDrag(sideways);
// The mouse moves by the drag's 300, to 1200 - 300 = 900, before the drag ends.
Input.mousePosition = new Vector3(900, 500, 0);
pages[0].OnEndDrag(sideways);
Console.WriteLine($"ParentScroll: dragged 300 left, position {pagerRect.horizontalNormalizedPosition}");
// Sixty frames of 1/60 s make about one second, so a tween shorter than that, started when the
// drag ended, has reached its exact end value by the print below.
for (int i = 0; i < 60; i++) Host.Frame(1 / 60f);
Console.WriteLine($"ParentScroll: after the snap, page {parentScroll.CurView}, position {pagerRect.horizontalNormalizedPosition}, progress {parentScroll.CurProgress}");

// The controls.
RectTransform joystickRect = NewRect("Joystick", canvas);
joystickRect.sizeDelta = new Vector2(200, 200);
CircleJoystick joystick = joystickRect.gameObject.AddComponent<CircleJoystick>();
joystick.content = NewRect("Knob", joystickRect);
Host.Frame(1 / 60f);
// The delta (300, 400) has length 500, which is five times the 200-wide rect's half width.
joystick.OnDrag(new PointerEventData { delta = new Vector2(300, 400) });
Console.WriteLine($"CircleJoystick: dragged to (300, 400), knob at {joystick.content.anchoredPosition}");

RectTransform sliderRect = NewRect("Slider", canvas);
sliderRect.sizeDelta = new Vector2(200, 20);
DragSlider slider = sliderRect.gameObject.AddComponent<DragSlider>();
slider.OnBeginDragDel = e => Console.WriteLine("DragSlider: OnBeginDragDel");
slider.OnDragDel = e => Console.WriteLine($"DragSlider: OnDragDel, value {slider.value}");
slider.OnEndDragDel = e => Console.WriteLine("DragSlider: OnEndDragDel");
var slide = new PointerEventData { delta = new Vector2(50, 0) };
// One event goes through begin, drag and end in that order, and its delta of 50 is a quarter of
// the slider's width.
slider.OnBeginDrag(slide);
slider.OnDrag(slide);
slider.OnEndDrag(slide);

GameObject toggleObject = new GameObject("Toggle");
// The object stays inactive while UIToggle is added, so its Awake waits until SetActive(true). In
// between, the private onObj and reOnObj fields are filled by reflection, where a field name that
// does not match gives null and SetValue throws.
toggleObject.SetActive(false);
UIToggle uiToggle = toggleObject.AddComponent<UIToggle>();
GameObject onArt = NewRect("On", toggleObject.transform).gameObject, offArt = NewRect("Off", toggleObject.transform).gameObject;
typeof(UIToggle).GetField("onObj", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(uiToggle, onArt);
typeof(UIToggle).GetField("reOnObj", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(uiToggle, offArt);
toggleObject.SetActive(true);
uiToggle.toggle.isOn = true;
Console.WriteLine($"UIToggle: on, on art shown {onArt.activeSelf}, off art shown {offArt.activeSelf}");
uiToggle.toggle.isOn = false;
Console.WriteLine($"UIToggle: off, on art shown {onArt.activeSelf}, off art shown {offArt.activeSelf}");

GameObject circle = new GameObject("CircleLayout");
CircleLayout layout = circle.AddComponent<CircleLayout>();
layout.radius = 2;
layout.Angle = 90;
for (int i = 0; i < 4; i++) new GameObject("Child" + i).transform.SetParent(circle.transform, false);
// This calls OnDrawGizmos on each component of the object, public or not, as the gizmo pass would,
// and since no frame runs, no Update runs before the print.
circle.SendMessage("OnDrawGizmos");
Console.WriteLine($"CircleLayout: {layout.ChildCount} children at {string.Join(" ", Enumerable.Range(0, 4).Select(i => circle.transform.GetChild(i).localPosition))}");

UIBtnData button = new GameObject("Button").AddComponent<UIBtnData>();
Console.WriteLine($"UIBtnData: type {button.uiType}, sound {button.soundType}, play sound {button.isNeedPlaySound}");

LogUtil.EnableLog(true, o => System.Text.Json.JsonSerializer.Serialize(o));
LogUtil.Log("LogUtil:", new { page = parentScroll.CurView, slider = slider.value });

void PrintCurve(string when)
{
    // Each active item needs a child that has a child of its own, or GetChild throws, and that
    // grandchild is the one measured.
    var containers = curve.ActiveList.Select(item => item.GetChild(0).GetChild(0));
    Console.WriteLine($"CurveScroll {when}: heights {string.Join(" ", containers.Select(c => (c.position.y / canvas.localScale.y).ToString("0")))}");
    Console.WriteLine($"CurveScroll {when}: tilts {string.Join(" ", containers.Select(c => c.localEulerAngles.z.ToString("0.#")))}");
}

static RectTransform NewRect(string name, Transform parent)
{
    // AddComponent<RectTransform> swaps the new object's Transform for a RectTransform in place
    // and returns it, so the object never holds both.
    RectTransform rect = new GameObject(name).AddComponent<RectTransform>();
    rect.SetParent(parent, false);
    return rect;
}
