// Stand-in for Unity's UI (UnityEngine.UI, .Events, .EventSystems): a host that no registry serves.
// Nothing is drawn; the host presses buttons and drags as Unity's EventSystem would.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        public ColorBlock colors;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }

    public class RectOffset
    {
        public int left, right;
    }

    /// <summary>
    /// Lays its children out left to right from padding.left, spacing apart, and sizes itself to hold
    /// them. It lays out when it wakes and when childForceExpandWidth is set.
    /// </summary>
    public class HorizontalLayoutGroup : Behaviour
    {
        public float spacing;
        public RectOffset padding = new RectOffset();
        bool forceExpandWidth;

        public bool childForceExpandWidth
        {
            get { return forceExpandWidth; }
            set
            {
                forceExpandWidth = value;
                Layout();
            }
        }

        void Awake() { Layout(); }

        void Layout()
        {
            RectTransform content = (RectTransform)transform;
            float x = padding.left;
            for (int i = 0; i < content.childCount; i++)
            {
                RectTransform child = (RectTransform)content.GetChild(i);
                child.localPosition = new Vector3(x, child.localPosition.y, 0f);
                x += child.sizeDelta.x + (i < content.childCount - 1 ? spacing : 0f);
            }
            content.sizeDelta = new Vector2(x + padding.right, content.sizeDelta.y);
        }
    }
}
