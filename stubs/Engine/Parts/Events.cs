// Stand-in for Unity's UnityEngine.Events: UnityEvent and UnityAction (run-time listeners; scene builders add the inspector's ones).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { if (call != null) _calls.Add(call); }
        /// Calls a snapshot of the listeners in the order added, so one added during Invoke waits for the next.
        public void Invoke() { foreach (UnityAction call in _calls.ToArray()) call(); }
    }

    /// Only a base for src/'s IntEvent and FloatEvent, which nothing raises.
    [Serializable]
    public class UnityEvent<T0> { }
}
