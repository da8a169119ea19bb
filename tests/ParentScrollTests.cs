/*
 * Tests ParentScroll, which lets drags on vertical VHScrollRect pages also turn a sideways pager.
 * BuildPager makes an 800-wide pager of 800 × 600 pages, each holding seven 100 × 100 items in two
 * columns, then adds ParentScroll last and runs one frame. Drags go to a page, never to the pager,
 * and ScrollRect in stubs/UI.cs adds each delta straight to its content. A sideways move past a
 * quarter of the pager, 200 units, turns the page, and the pager snaps over the following frames.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ParentScrollTests : SceneTest
{
    ScrollRect pager;
    /// <summary>
    /// Three slots, so BuildPager takes at most three pages.
    /// </summary>
    VHScrollRect[] pages = new VHScrollRect[3];

    /// <summary>A sideways pager 800 wide over vertical pages of 7 items in 2 columns.</summary>
    ParentScroll BuildPager(int pageCount = 3)
    {
        RectTransform rect = NewRect("Pager", null);
        pager = rect.gameObject.AddComponent<ScrollRect>();
        pager.vertical = false;
        pager.viewport = NewRect("Viewport", rect);
        pager.viewport.sizeDelta = new Vector2(800, 600);
        pager.content = NewRect("Content", pager.viewport);
        pager.content.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(800, 600);
        for (int i = 0; i < pageCount; i++)
        {
            pages[i] = NewRect("Page", pager.content).gameObject.AddComponent<VHScrollRect>();
            pages[i].horizontal = false;
            pages[i].content = NewRect("Content", pages[i].transform);
            GridLayoutGroup grid = pages[i].content.gameObject.AddComponent<GridLayoutGroup>();
            grid.cellSize = new Vector2(100, 100);
            grid.spacing = new Vector2(10, 10);
            grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            grid.constraintCount = 2;
            for (int j = 0; j < 7; j++) NewRect("Item", pages[i].content);
        }
        ParentScroll parent = rect.gameObject.AddComponent<ParentScroll>();
        Host.Frame(1 / 60f);
        return parent;
    }

    /// <summary>Delivers a mouse drag, with no touch, as the EventSystem does: begin, drag, end.</summary>
    static void Drag(VHScrollRect page, float x, float y)
    {
        Input.mousePosition = new Vector3(1000, 300, 0);
        var eventData = new PointerEventData { position = new Vector2(1000, 300), delta = new Vector2(x, y) };
        page.OnBeginDrag(eventData);
        page.OnDrag(eventData);
        // Moved before OnEndDrag so the movement from press to release is (x, y), whether the
        // mouse position or the event data is read.
        Input.mousePosition = new Vector3(1000 + x, 300 + y, 0);
        page.OnEndDrag(eventData);
    }

    [Fact]
    public void ParentScroll_SidewaysDragPastAQuarter_TurnsAndSnapsToTheNextPage()
    {
        ParentScroll parent = BuildPager();
        int next = 0;
        parent.OnNext = () => next++;
        // Three 800-wide cells with no spacing: 2400.
        Assert.Equal(2400, pager.content.sizeDelta.x);
        Drag(pages[0], -300, 0);
        // The page passes the sideways -300 to the pager at once. -300 is past the 200 quarter, so
        // the view turns to 1 and OnNext fires once.
        Assert.Equal(-300, pager.content.anchoredPosition.x);
        Assert.Equal(1, parent.CurView);
        Assert.Equal(1, next);
        Frames(60);
        // Snapped to page 1, the content is at -800 out of 2400 - 800 = 1600 hidden, which gives
        // 0.5.
        Assert.Equal(0.5f, pager.horizontalNormalizedPosition, 4);
        Assert.Equal(0.5f, parent.CurProgress, 4);
    }

    [Fact]
    public void ParentScroll_PageTurns_StopShortOfAQuarterAndAtBothEnds()
    {
        ParentScroll parent = BuildPager();
        int next = 0, previous = 0;
        parent.OnNext = () => next++;
        parent.OnPrevior = () => previous++;
        // -100 is short of the 200 quarter, so the pager snaps back and no callback fires.
        Drag(pages[0], -100, 0);
        Frames(60);
        Assert.Equal((0, 0, 0, 0f), (parent.CurView, next, previous, pager.horizontalNormalizedPosition));
        // A +300 drag on the first page still fires OnPrevior, while CurView stays 0.
        Drag(pages[0], 300, 0);
        Frames(60);
        Assert.Equal((0, 0, 1, 0f), (parent.CurView, next, previous, pager.horizontalNormalizedPosition));
        Drag(pages[0], -300, 0);
        Drag(pages[1], -300, 0);
        Drag(pages[2], -300, 0);
        Frames(60);
        // Three forward drags fire OnNext three times, but CurView stops at the last page, 2, at
        // position 1.
        Assert.Equal((2, 3, 1, 1f), (parent.CurView, next, previous, pager.horizontalNormalizedPosition));
        Drag(pages[2], 300, 0);
        // The turn back happens at the end of the drag: CurView is 1 before any frame runs.
        Assert.Equal((1, 2), (parent.CurView, previous));
    }

    [Fact]
    public void ParentScroll_SinglePage_SnapsBackToItsStart()
    {
        ParentScroll parent = BuildPager(1);
        Drag(pages[0], -300, 0);
        Frames(60);
        // With one page nothing is hidden, so the pager returns to x = 0 and CurView stays 0.
        Assert.Equal((0, 0f), (parent.CurView, pager.content.anchoredPosition.x));
    }

    [Fact]
    public void ParentScroll_MostlyVerticalDrag_ScrollsThePageItself()
    {
        ParentScroll parent = BuildPager();
        Drag(pages[0], 5, -40);
        // 5 sideways against 40 down counts as vertical. The page's content takes the move with x
        // held at 0 by horizontal = false, while the pager and Pos stay put.
        Assert.Equal(new Vector2(0, -40), pages[0].content.anchoredPosition);
        Assert.Equal(0, pager.content.anchoredPosition.x);
        Assert.Equal(Vector3.zero, parent.Pos);
    }

    [Fact]
    public void ParentScroll_SetCanScrollFalse_StopsDragging()
    {
        ParentScroll parent = BuildPager();
        parent.SetCanScroll(false);
        Drag(pages[0], -300, 0);
        Drag(pages[0], 5, -40);
        Assert.Equal(0, pager.content.anchoredPosition.x);
        Assert.Equal(0, pages[0].content.anchoredPosition.y);
    }

    [Fact]
    public void ParentScroll_SetChildContent_SizesEachPageByItsActiveItems()
    {
        ParentScroll parent = BuildPager();
        NewRect("Hidden", pages[0].content).gameObject.SetActive(false);
        parent.SetChildContent();
        // Seven active items in two columns make four rows: 4 × 100 + 3 × 10 = 430 for every page.
        Assert.All(pages, page => Assert.Equal(430, page.content.sizeDelta.y));
    }
}
