// Stand-in of Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): texts, input
// fields, buttons and images with no renderer behind them. Click() is the tap that Unity's event
// system would give a button.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => Array.ForEach(listeners.ToArray(), call => call());
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T value) => Array.ForEach(listeners.ToArray(), call => call(value));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = string.Empty;
        public Color color = Color.black;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick { get; } = new UnityEvent();

        /// <summary>A tap: a button that is not interactable does nothing.</summary>
        public void Click()
        {
            if (interactable && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }

    public class InputField : Component
    {
        string value = string.Empty;
        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();

        public string text
        {
            get => value;
            set
            {
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
