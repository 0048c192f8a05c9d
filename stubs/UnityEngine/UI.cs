// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems): UI state and pointer input. Not Unity.
namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps UI colours, texts, sprites and scroll position as plain fields beside the pointer
    /// handler interfaces.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public int pointerId;
        public RaycastResult pointerCurrentRaycast;
    }
}
