// Engine stand-in: Animator, which keeps its parameters; no animation runs, so Play has nothing to do.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters;

        public void Play(string stateName) { }
        public void SetInteger(string name, int value) => Set(name, value);
        public void SetTrigger(string name) => Set(name, true);

        void Set(string name, object value) => (parameters ??= new Dictionary<string, object>())[name] = value;
    }
}
