// Stand-in for Unity's UI, events and scene management (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): the components are plain data, with
// nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Persistent listeners are the inspector's wiring: a clone keeps them, with a target inside the
    /// cloned hierarchy pointing at the clone's own part. Listeners added from code are not copied.
    /// </summary>
    public abstract class UnityEventBase
    {
        internal List<KeyValuePair<Object, Action<Object>>> persistent = new List<KeyValuePair<Object, Action<Object>>>();

        public void AddPersistentListener<T>(T target, Action<T> call) where T : Object
        {
            persistent.Add(new KeyValuePair<Object, Action<Object>>(target, o => call((T)o)));
        }

        protected void InvokePersistent()
        {
            foreach (KeyValuePair<Object, Action<Object>> p in persistent.ToArray())
            {
                if (p.Key != null) p.Value(p.Key);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            InvokePersistent();
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent();
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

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
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Outline : Behaviour { }

    /// <summary>
    /// No pointer input reaches this stub, so onClick runs only when something invokes it, while
    /// Unity's Button fires it on a click.
    /// </summary>
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// The value is neither clamped nor announced, while Unity's Slider keeps it within
        /// minValue and maxValue and raises onValueChanged.
        /// </summary>
        public float value;
    }

    /// <summary>
    /// Setting text shows it in textComponent and raises onValueChanged.
    /// </summary>
    public class InputField : Behaviour
    {
        public class OnChangeEvent : UnityEvent<string> { }

        private string _text = "";
        public Text textComponent;
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public string text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (textComponent != null) textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class GridLayoutGroup : Behaviour
    {
        public int constraintCount;
        public TextAnchor childAlignment;
    }
}
