// Stand-in for Unity's UI package (UnityEngine.UI) and its serialized events
// (UnityEngine.Events): Button, Slider, Image, Text, InputField. An event wired in the Inspector is
// stored as target, method name and argument, so Instantiate points it at the copy.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    [Serializable]
    class PersistentCall
    {
        public Object target;
        public string methodName;
        /// <summary>The fixed argument set in the Inspector; null passes the event's own value, if
        /// the method takes one.</summary>
        public object argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>Wires the event to a method by name, as the Inspector does.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        protected void InvokePersistent(object eventValue, bool hasValue)
        {
            foreach (var call in m_PersistentCalls.ToArray())
            {
                if (call.target == null) continue;
                if (call.argument != null) Engine.Call(call.target, call.methodName, call.argument);
                else if (hasValue && Engine.FindMethod(call.target.GetType(), call.methodName, 1) != null) Engine.Call(call.target, call.methodName, eventValue);
                else Engine.Call(call.target, call.methodName);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => InvokePersistent(null, false);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 value) => InvokePersistent(value, true);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour { }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>Setting value sends onValueChanged when it changes, as Unity's slider does.</summary>
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void SetValueWithoutNotify(float input) => m_Value = Mathf.Clamp01(input);
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
