// Stand-in for Unity's UI (Text, Image, Button, Slider, InputField), its events (UnityEvent with the
// calls a scene stores and the listeners scripts add) and TextMeshPro's text: plain state, no drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>The calls a scene stores: a target, its method's name, and a fixed argument or none.</summary>
        public List<(Object target, string method, object arg)> persistent = new List<(Object, string, object)>();
        protected readonly List<Delegate> listeners = new List<Delegate>();

        public void AddPersistentListener(Object target, string method, object arg = null) => persistent.Add((target, method, arg));
        public void RemoveAllListeners() => listeners.Clear();

        internal UnityEventBase CopyMapped(Func<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => (map(p.target), p.method, p.arg)).ToList();
            return copy;
        }

        protected void InvokeAll(object dynamicArg)
        {
            foreach (var (target, method, arg) in persistent.ToList())
            {
                if (!target) continue;
                var named = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(x => x.Name == method);
                var m = arg != null ? named.First(x => x.GetParameters().Length == 1) : named.OrderBy(x => x.GetParameters().Length).First();
                try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg ?? dynamicArg }); }
                catch (TargetInvocationException e)
                {
                    Engine.Report(e.InnerException, method);
                }
            }
            foreach (var l in listeners.ToList())
            {
                try { l.DynamicInvoke(l.Method.GetParameters().Length == 0 ? null : new[] { dynamicArg }); }
                catch (TargetInvocationException e)
                {
                    Engine.Report(e.InnerException, "a listener");
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => InvokeAll(null);
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg) => InvokeAll(arg);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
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

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float current;

        /// <summary>A new value runs the OnValueChanged calls, as Unity's slider does.</summary>
        public float value
        {
            get => current;
            set
            {
                // The value is not clamped in this stub; Unity's slider keeps value between
                // minValue and maxValue (0 to 1 by default) and rounds it when wholeNumbers is
                // set.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}
