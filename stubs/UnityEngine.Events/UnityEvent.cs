// Stand-in for UnityEngine.Events' UnityEvent and UnityAction (the engine is not rebuilt here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    /// <summary>
    /// Scene listeners run before listeners added in code, as in Unity. Unlike Unity, which binds
    /// each persistent call to one chosen object and method, a call here searches the GameObject
    /// and then its components for the first public method of that name that fits. A text argument
    /// is converted with the invariant culture, and an error is logged when no method fits.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // A listener set in the scene: a public method of the target object (or of one of its
    // components) by name, with an optional constant argument written as text.
    [Serializable]
    internal class PersistentCall
    {
        public GameObject target;
        public string methodName;
        public string argument;

        internal void Invoke(object[] eventArgs)
        {
            if (target == null || string.IsNullOrEmpty(methodName)) return;
            var receivers = new List<object> { target };
            receivers.AddRange(target.GetComponents<Component>());
            foreach (var r in receivers)
            {
                foreach (var m in r.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (m.Name != methodName) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) { m.Invoke(r, null); return; }
                    if (ps.Length != 1) continue;
                    if (argument != null) { m.Invoke(r, new[] { Convert(argument, ps[0].ParameterType) }); return; }
                    if (eventArgs.Length == 1 && (eventArgs[0] == null || ps[0].ParameterType.IsInstanceOfType(eventArgs[0])))
                    { m.Invoke(r, eventArgs); return; }
                }
            }
            Debug.LogError("No method " + methodName + " on " + target.name);
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            return System.Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] private List<Delegate> listeners;

        internal List<Delegate> Listeners { get { return listeners ?? (listeners = new List<Delegate>()); } }

        public int GetPersistentEventCount()
        {
            return m_PersistentCalls == null ? 0 : m_PersistentCalls.Count;
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        protected void InvokeAll(object[] args)
        {
            if (m_PersistentCalls != null)
                foreach (var call in m_PersistentCalls.ToArray()) call.Invoke(args);
            foreach (var l in Listeners.ToArray())
            {
                if (l is UnityAction a) a();
                else l.DynamicInvoke(args);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction call) { Listeners.Remove(call); }
        public void Invoke() { InvokeAll(new object[0]); }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Listeners.Remove(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
}
