// Stand-in for UnityEngine.Events' UnityEvent family: working listener lists.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>Common base. Persistent listeners stand for the ones wired in the inspector and
    /// are called first, as Unity does.</summary>
    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> persistent = new List<UnityAction>();
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        /// <summary>Wires a listener as the inspector would.</summary>
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);

        public void Invoke()
        {
            foreach (var c in persistent.ToArray()) c();
            foreach (var c in calls.ToArray()) c();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> persistent = new List<UnityAction<T0>>();
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        /// <summary>Wires a listener as the inspector would.</summary>
        public void AddPersistentListener(UnityAction<T0> call) => persistent.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var c in persistent.ToArray()) c(arg0);
            foreach (var c in calls.ToArray()) c(arg0);
        }
    }
}
