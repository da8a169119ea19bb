/*
 * Slider that exposes its begin-drag, drag and end-drag events as optional delegates, calling each
 * one only when it is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class DragSlider : Slider, IEndDragHandler, IBeginDragHandler
{
    public Action<PointerEventData> OnEndDragDel;
    public Action<PointerEventData> OnDragDel;
    public Action<PointerEventData> OnBeginDragDel;
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (OnBeginDragDel != null)
        {
            OnBeginDragDel(eventData);
        }
    }
    public override void OnDrag(PointerEventData eventData)
    {
        // The base call updates the slider value from the pointer first, so `OnDragDel` sees the
        // new value.
        base.OnDrag(eventData);
        if (OnDragDel != null)
        {
            OnDragDel(eventData);
        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (OnEndDragDel != null)
        {
            OnEndDragDel(eventData);
        }
    }

}
