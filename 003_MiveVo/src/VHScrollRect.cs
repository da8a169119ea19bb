/*
 * `ScrollRect` nested inside a parent `ScrollRect`. At the start of each drag it decides, from the
 * first pointer delta's dominant axis, whether the gesture belongs to itself or to the parent, and
 * forwards the whole gesture accordingly. For forwarded gestures it also calls `beginDragDel` and
 * `endDragDel`, which `ParentScroll` uses for paging. `SetContent` sizes the content height from
 * the active item count and the grid's per-row constraint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class VHScrollRect : ScrollRect {
    public ScrollRect parentScroll;
    ScrollRect scroll;
    public int test;
    /// <summary>
    /// True means this list scrolls vertically, so horizontal gestures go to the parent; false
    /// means the reverse.
    /// </summary>
    public bool isVertical;
    /// <summary>
    /// Decided once per gesture in `OnBeginDrag`, then read by `OnDrag` and `OnEndDrag`.
    /// </summary>
    bool isSelf;
    public Action beginDragDel;

    public Action endDragDel;

    public bool CanScroll=true;

    protected override void Awake()
    {
        // Expects the parent `ScrollRect` three levels up; `ParentScroll.Start` assigns this field
        // again.
        parentScroll = transform.parent.parent.parent.GetComponent<ScrollRect>();
        scroll = GetComponent<ScrollRect>();
    }
    public override void OnBeginDrag(PointerEventData eventData)
    {
        // The pointer's delta, from a touch or a mouse alike.
        Vector2 deltaPosition = eventData.delta;
        if (isVertical)
        {
            // A tie between the axes counts as the parent's gesture, here and in the horizontal
            // branch below.
            if (Mathf.Abs(deltaPosition.x) < Mathf.Abs(deltaPosition.y))
            {
                isSelf = true;
              
                base.OnBeginDrag(eventData);
            }
            else
            {
                isSelf = false;
     
                parentScroll.OnBeginDrag(eventData);
                if(beginDragDel!=null)
                {
                    beginDragDel();
                }
            }
        }
        else
        {
            if (Mathf.Abs(deltaPosition.x) > Mathf.Abs(deltaPosition.y))
            {
                isSelf = true;
               
                base.OnBeginDrag(eventData);
            }
            else
            {
                isSelf = false;
         
                parentScroll.OnBeginDrag(eventData);
                if (beginDragDel != null)
                {
                    beginDragDel();
                }
            }
        }
       
    }
    public override void OnDrag(PointerEventData eventData)
    {
        if(!CanScroll)
        {
            return;
        }
        if (isSelf)
        {
           
            base.OnDrag(eventData);
        }
        else
        {
            parentScroll.OnDrag(eventData);
        }
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (isSelf)
        {
           
            base.OnEndDrag(eventData);
        }
        else
        {
            parentScroll.OnEndDrag(eventData);
            if (endDragDel != null)
            {
                endDragDel();
            }
        }
        
    }

    /// <summary>
    /// Returns the `T` component of each direct child, skipping inactive children when
    /// `includeInactive` is false.
    /// </summary>
    public  static System.Collections.Generic.List<T> GetChilds<T>(Transform t, bool includeInactive = true)
    {
        System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
        for (int i = 0; i < t.childCount; i++)
        {
            if (includeInactive || t.GetChild(i).gameObject.activeInHierarchy)
            {
                list.Add(t.GetChild(i).GetComponent<T>());
            }
        }
        return list;
    }
    public  void SetContent()
    {
        // Counts the active items in content.
        int itemCount = GetChilds<Transform>(scroll.content, false).Count;
        GridLayoutGroup gridGroup = this.scroll.content.GetComponent<GridLayoutGroup>();
        // Example: 7 items with 3 per row give 3 rows; cell height 100, spacing 10 and padding
        // 20+20 then give 300+20+40 = 360.
        int line = Mathf.CeilToInt(itemCount * 1f / gridGroup.constraintCount);
        Vector2 size = this.scroll.content.sizeDelta;
        // Gaps only between rows; an empty list has none.
        size.y = gridGroup.cellSize.y * line + gridGroup.spacing.y * Mathf.Max(line - 1, 0) + gridGroup.padding.top + gridGroup.padding.bottom;
        this.scroll.content.sizeDelta = size;
    }
}
