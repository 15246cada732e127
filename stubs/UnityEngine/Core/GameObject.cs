// Engine stand-in: GameObject, a named node that holds a Transform and components, with active state, tag and layer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, keep;

        public GameObject() : this("New Game Object") { }

        // Made while a Resources factory runs, it is an asset (a prefab): no lifecycle, not in the scene.
        public GameObject(string name)
        {
            this.name = name;
            asset = EngineLoop.assetDepth > 0;
            Attach(new Transform());
            if (!asset) EngineLoop.objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name) { foreach (Type t in components) AddComponent(t); }

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.go.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Transform t) transform = t;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineLoop.Refresh(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in GetComponentsInChildren<Transform>(true)) t.go.active = state;
            EngineLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => EngineLoop.AddComponent(this, componentType);

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>() { var list = new List<T>(); Collect(list, true, false); return list.ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var list = new List<T>(); Collect(list, includeInactive, true); return list.ToArray(); }

        void Collect<T>(List<T> list, bool inactive, bool deep)
        {
            if (!inactive && !activeInHierarchy) return;
            foreach (Component c in components) if (c is T t) list.Add(t);
            if (deep) foreach (Transform child in transform.children) child.go.Collect(list, inactive, true);
        }

        // A name, or a path of names from an object ("Canvas/Ui_Main"; a leading '/' asks for a root); active objects only.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string path = name.TrimStart('/');
            int cut = path.IndexOf('/');
            string first = cut < 0 ? path : path.Substring(0, cut);
            foreach (GameObject g in EngineLoop.objects)
            {
                if (g.name != first || !g.activeInHierarchy || rooted && g.transform.parent is not null) continue;
                if (cut < 0) return g;
                Transform t = g.transform.Find(path.Substring(cut + 1));
                if (t is not null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }

        // Calls the method on every component of an active object that has it, enabled or not, as Unity does.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (asset || !activeInHierarchy) return;
            bool found = false;
            foreach (Component c in components.ToArray())
                found |= EngineLoop.Call(c, methodName, value, true);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
    }
}
