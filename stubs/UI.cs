// Stand-in for Unity's UI (UnityEngine.UI: Text, Image, Slider, Button), UnityEngine.Events and
// UnityEngine.EventSystems. Nothing is drawn: the components keep what the scripts set. Engine
// gives clicks and drags, as the EventSystem does.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        // What the scene wires the click to, as the inspector does.
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag;
        public Vector2 position;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
