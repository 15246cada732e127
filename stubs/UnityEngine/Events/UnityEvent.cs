// Engine stand-in: UnityAction delegates and UnityEvent, a list of runtime listeners called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase<TAction> where TAction : Delegate
    {
        /// <summary>
        /// Only runtime listeners exist here; Unity also keeps persistent calls set in the
        /// inspector and has RemoveListener.
        /// </summary>
        [NonSerialized] List<TAction> calls;

        List<TAction> Calls => calls ??= new List<TAction>();
        public void AddListener(TAction call) => Calls.Add(call);
        public void RemoveAllListeners() => Calls.Clear();
        protected TAction[] Snapshot() => Calls.ToArray();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (UnityAction call in Snapshot()) call(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in Snapshot()) call(arg0); }
    }
}
