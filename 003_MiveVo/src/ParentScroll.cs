/*
 * Horizontal pager over child `VHScrollRect` lists. `Start` marks each child vertical, points it
 * at this `ScrollRect` and hooks its begin and end drag callbacks, which children call only for
 * the drags they forward. When a drag ends, the pointer's horizontal travel since it began decides
 * whether `CurView` moves one page, and the normalized position is then tweened to that page. The
 * content width is sized once in `Start` from the page count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class ParentScroll : MonoBehaviour
{
    ScrollRect scroll;
    public List<VHScrollRect> scrollList;
    public bool isScrolling;
    RectTransform contentRect;
    int count;
    private float lastPos;
    float CurPos;
    public float CurProgress;
    public int CurView;
    public Action OnNext;
    public Action OnPrevior;
    public Vector3 Pos;
    bool IsFinish;
    /// <summary>
    /// A page turns when the pointer travels more than a quarter of the viewport width. Example:
    /// viewport 800 needs over 200 pixels.
    /// </summary>
    int SwitchDistance = 4;
    void Awake()
    {
        scroll = GetComponent<ScrollRect>();
        scroll.onValueChanged.AddListener(OnScroll);
        contentRect = scroll.content;
        CurView = 0;
        scrollList = new List<VHScrollRect>(GetComponentsInChildren<VHScrollRect>());
    }
    void Start()
    {
        foreach (var item in scrollList)
        {
            item.isVertical = true;
            item.parentScroll = scroll;
            item.beginDragDel = OnBeginDrag;
            item.endDragDel = OnEndDrag;

        }
        count = scrollList.Count;
        SetContent();
    }

    private void OnEndDrag()
    {
        // Compares the current mouse position with the one stored in `OnBeginDrag`; positive means
        // the pointer moved right, which goes back a page.
        float distance = Input.mousePosition.x - Pos.x;
        if (distance > 0)
        {
            if (distance > scroll.viewport.sizeDelta.x / SwitchDistance)
            {
                //left
                if (CurView > 0)
                {
                    CurView--;
                }
                // `OnPrevior` and `OnNext` fire whenever the threshold is passed, even when
                // `CurView` is already at the first or last page.
                if (OnPrevior != null)
                {
                    OnPrevior();
                }

            }
        }
        else
        {
            //right
            if (-distance > scroll.viewport.sizeDelta.x / SwitchDistance)
            {
                if (CurView < count - 1)
                {
                    CurView++;
                }
                if (OnNext != null)
                {
                    OnNext();
                }

            }
        }
        // Page index as a normalized position. Example: page 2 of 5 gives 0.5; a single page is 0.
        float value = count > 1 ? (CurView * 1f) / (count - 1) : 0;

        // The duration in seconds equals the normalized distance, so a move from 0.3 to 0.5 takes
        // 0.2 seconds. Without a page change, this snaps back to the current page.
        DOTween.To(() => scroll.horizontalNormalizedPosition, x => scroll.horizontalNormalizedPosition = x, value, Mathf.Abs(value - scroll.horizontalNormalizedPosition));


    }

    private void OnBeginDrag()
    {
        Pos = Input.mousePosition;


    }

    private void OnScroll(Vector2 arg0)
    {
    }
    /// <summary>
    /// Resizes each child list's content height to fit its active items.
    /// </summary>
    public void SetChildContent()
    {
        foreach (var item in scrollList)
        {
            item.SetContent();
        }
    }
    private void SetContent()
    {
        Vector2 Vect = contentRect.sizeDelta;

        // n pages plus n-1 gaps plus padding, as in CurveScroll.
        Vect.x = (contentRect.GetComponent<GridLayoutGroup>().cellSize.x) * count + contentRect.GetComponent<GridLayoutGroup>().spacing.x * (count - 1) + contentRect.GetComponent<GridLayoutGroup>().padding.left + contentRect.GetComponent<GridLayoutGroup>().padding.right;
        contentRect.sizeDelta = Vect;

    }

    void Update()
    {
        CurProgress = scroll.horizontalNormalizedPosition;

    }

    /// <summary>
    /// With false, children ignore drag moves, both their own and the ones they forward, while
    /// begin and end handling still run.
    /// </summary>
    public void SetCanScroll(bool can)
    {
        foreach (var item in scrollList)
        {
            item.CanScroll = can;
        }
    }
}
