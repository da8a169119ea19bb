/*
 * Virtual joystick built on `ScrollRect`. Dragging moves the content as the knob, and after each
 * drag step the knob is pulled back inside a circle whose radius is half this rect's width.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MiveVo
{
    /// <summary>
    /// 虚拟摇杆
    /// </summary>
    public class CircleJoystick : ScrollRect
    {
        /// <summary> 摇杆块半径 </summary>
        protected float mRadius;

        protected override void Start()
        {
            // 摇杆块的范围半径
            base.Start();
            // Example: a rect 200 wide gives a radius of 100.
            mRadius = (transform as RectTransform).sizeDelta.x * 0.5f;
        }

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);

            // 按圆形区域Clamp
            Vector2 contentPosition = content.anchoredPosition;
            if (contentPosition.magnitude > mRadius)
            {
                // Keeps the drag direction but shortens the offset to exactly the rim.
                contentPosition = contentPosition.normalized * mRadius;
                SetContentAnchoredPosition(contentPosition);
            }
        }
    }
}
