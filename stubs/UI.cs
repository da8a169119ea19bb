// Plain stand-in for Unity's UI, event and event-system classes, written from this project's calls:
// only the members it uses, doing their work on the stand-in's hierarchy.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.RemoveAll(c => c.Equals(call));
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void Start() { }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();

        RectTransform viewRect => viewport ?? (RectTransform)transform;

        /// <summary>0 with content's left edge at the viewport's, 1 with its right edge there.</summary>
        public float horizontalNormalizedPosition
        {
            get
            {
                float hidden = content.sizeDelta.x - viewRect.sizeDelta.x;
                return hidden > 0 ? -content.anchoredPosition.x / hidden : 0;
            }
            set
            {
                content.anchoredPosition = new Vector2(-value * (content.sizeDelta.x - viewRect.sizeDelta.x), content.anchoredPosition.y);
                // This setter fires onValueChanged at once, with y fixed at 0. Unity's ScrollRect
                // fires it from LateUpdate with the normalized position of both axes.
                onValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, 0));
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        /// <summary>
        /// Adds the raw delta, without the clamping to content bounds or elastic pull that Unity's
        /// ScrollRect applies.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) => SetContentAnchoredPosition(content.anchoredPosition + eventData.delta);
        public virtual void OnEndDrag(PointerEventData eventData) { }

        /// <summary>Moves content on the allowed axes only.</summary>
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!horizontal) position.x = content.anchoredPosition.x;
            if (!vertical) position.y = content.anchoredPosition.y;
            content.anchoredPosition = position;
            onValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, 0));
        }
    }

    public class Slider : UIBehaviour
    {
        public float minValue;
        public float maxValue = 1;
        float current;
        public float value
        {
            get => current;
            set => current = System.Math.Clamp(value, minValue, maxValue);
        }

        /// <summary>Moves the value by the drag's x over the slider's width.</summary>
        public virtual void OnDrag(PointerEventData eventData) =>
            value += eventData.delta.x / ((RectTransform)transform).sizeDelta.x * (maxValue - minValue);
    }

    public class Toggle : UIBehaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on;
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Image : UIBehaviour
    {
        public enum Type { Simple, Sliced }
        public Color color;
        public Type type;
        public Sprite sprite;

        public void SetNativeSize()
        {
            // Takes the sprite rect in pixels and leaves the anchors alone. Unity divides by
            // pixelsPerUnit and sets anchorMax to anchorMin.
            if (sprite != null) ((RectTransform)transform).sizeDelta = sprite.rect.size;
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution;
        public float referencePixelsPerUnit;
        public float matchWidthOrHeight;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public enum Constraint { Flexible, FixedColumnCount }
        public Vector2 cellSize;
        public Vector2 spacing;
        public RectOffset padding = new RectOffset();
        public Constraint constraint;
        public int constraintCount;

        /// <summary>Puts the centre of each active child in its cell, left to right from the padding,
        /// wrapping after constraintCount columns when the column count is fixed.</summary>
        internal void Place()
        {
            int index = 0;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                // A Flexible grid puts every child in one row here, whereas Unity's fits as many
                // columns as the width allows.
                int columns = constraint == Constraint.FixedColumnCount ? constraintCount : int.MaxValue;
                int column = index % columns, row = index / columns;
                child.localPosition = new Vector3(padding.left + column * (cellSize.x + spacing.x) + cellSize.x / 2,
                    -(padding.top + row * (cellSize.y + spacing.y) + cellSize.y / 2), child.localPosition.z);
                index++;
            }
        }
    }
}
