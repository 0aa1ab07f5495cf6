// Stand-in for Unity's UI (UnityEngine.UI widgets, CanvasGroup, UnityEngine.Events, UnityEngine.EventSystems):
// the values the scripts set and read. Nothing is drawn; StandIn.Engine.Show prints the texts, sliders
// and buttons, and StandIn.Engine.Press delivers a click.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Unlike Unity's Slider, setting value here neither clamps it to a range nor raises
        /// onValueChanged.
        /// </summary>
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem
    {
        /// <summary>
        /// Never null here, unlike Unity when no enabled EventSystem exists.
        /// </summary>
        public static EventSystem current = new EventSystem();

        /// <summary>The object the last click landed on.</summary>
        internal GameObject hit;

        public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
        {
            // Ignores the pointer position, unlike Unity, which raycasts there.
            if (hit) raycastResults.Add(new RaycastResult { gameObject = hit });
        }
    }
}
