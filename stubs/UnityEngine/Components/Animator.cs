// Engine stand-in: Animator, which keeps its parameters; no animation runs, so Play has nothing to do.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters;

        public float speed { get; set; } = 1f;
        public void Play(string stateName) { }

        public void SetBool(string name, bool value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        public void SetTrigger(string name) => Set(name, true);
        public void ResetTrigger(string name) => Set(name, false);
        public bool GetBool(string name) => Get<bool>(name);
        public float GetFloat(string name) => Get<float>(name);
        public int GetInteger(string name) => Get<int>(name);

        void Set(string name, object value) => (parameters ??= new Dictionary<string, object>())[name] = value;
        T Get<T>(string name) => parameters != null && parameters.TryGetValue(name, out object v) && v is T t ? t : default;
    }
}
