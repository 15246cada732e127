// Engine stand-in: Component, Behaviour (enabled) and MonoBehaviour (coroutines and Invoke); the engine loop calls their messages.
using System;
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Component, this one has no CompareTag, SendMessage or GetComponentInParent;
    /// reach such calls through gameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, on, started;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; EngineLoop.Sync(this); }
        }

        public bool isActiveAndEnabled => on;
        internal void SetEnabledRaw(bool value) => isEnabled = value;
    }

    /// <summary>
    /// Unity's MonoBehaviour also offers IsInvoking and print, and this one does not.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal int running;

        // Physics sends trigger messages through this.
        internal static void SendToScripts(GameObject go, string message, object arg) => go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null) => EngineLoop.StartRoutine(this, methodName, value);
        public void StopCoroutine(IEnumerator routine) => EngineLoop.StopRoutines(this, co => co.root == routine);
        public void StopCoroutine(Coroutine routine) => EngineLoop.StopRoutines(this, co => co == routine);
        public void StopCoroutine(string methodName) => EngineLoop.StopRoutines(this, co => co.name == methodName);
        public void StopAllCoroutines() => EngineLoop.StopRoutines(this, co => true);
        public void Invoke(string methodName, float time) => EngineLoop.Schedule(this, methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.Schedule(this, methodName, time, repeatRate);
        public void CancelInvoke() => EngineLoop.Unschedule(this, null);
        public void CancelInvoke(string methodName) => EngineLoop.Unschedule(this, methodName);
    }
}
