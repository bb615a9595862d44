// Stand-in for the game engine's UI, events, scene management and rendering namespaces: only what
// the game's scripts call, plus the persistent calls that the engine's inspector would wire.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public string argument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();

        // Host hook: a public method of target, with at most one argument, as the inspector sets it.
        public void AddCall(Object target, string method, object argument = null)
        {
            calls.Add(new PersistentCall { target = target, method = method, argument = argument == null ? null : argument.ToString() });
        }

        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                int count = call.argument == null ? 0 : 1;
                var m = Array.Find(call.target.GetType().GetMethods(), mi => mi.Name == call.method && mi.GetParameters().Length == count);
                try { m.Invoke(call.target, count == 0 ? null : new[] { Convert.ChangeType(call.argument, m.GetParameters()[0].ParameterType) }); }
                catch (System.Reflection.TargetInvocationException e) { Engine.Report(e.InnerException); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class Image : MonoBehaviour { public Sprite sprite; }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float current, max = 1f;
        public float minValue;

        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value { get { return current; } set { current = Math.Clamp(value, minValue, max); } }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject firstSelectedGameObject;
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() { current = this; }

        // The new selection's EventTriggers get their select event.
        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
            if (selected != null)
                foreach (var trigger in selected.GetComponents<EventTrigger>()) trigger.select.Invoke();
        }
    }

    public class EventTrigger : MonoBehaviour
    {
        public Events.UnityEvent pointerEnter = new Events.UnityEvent();
        /// <summary>
        /// Each event is its own field here, while Unity's EventTrigger keeps one list of entries
        /// keyed by event type.
        /// </summary>
        public Events.UnityEvent pointerExit = new Events.UnityEvent(), select = new Events.UnityEvent();
        public virtual void OnPointerEnter(PointerEventData eventData) { pointerEnter.Invoke(); }
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is dropped here, while Unity's event data keeps it.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }

    public class StandaloneInputModule : MonoBehaviour
    {
        public string horizontalAxis = "Horizontal";
        public string verticalAxis = "Vertical";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }

        // Switches at the end of the frame.
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>
    /// Only Off and On exist here; Unity's enum also has TwoSided and ShadowsOnly.
    /// </summary>
    public enum ShadowCastingMode { Off, On }
}
