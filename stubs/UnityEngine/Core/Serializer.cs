// Engine stand-in: Unity's serialization as the project needs it: inspector fields filled on AddComponent, and Instantiate's remapped copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Serializer
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static Type Element(Type t) => t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
        static bool Marked(Type t) => t.IsDefined(typeof(SerializableAttribute), false);
        static bool IsCore(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

        // A [Serializable] class of the project, or a plain class of the engine (e.g. UnityEvent).
        static bool IsDataClass(Type t) => t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && (t.Assembly == engine || Marked(t) && t.Assembly != typeof(object).Assembly);

        static bool IsSerializableType(Type t)
        {
            Type e = Element(t);
            if (e is not null) return (!t.IsArray || t.GetArrayRank() == 1) && Element(e) is null && IsSerializableType(e);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.IsValueType && t.Assembly == engine || IsDataClass(t) || t.IsValueType && Marked(t) && t.Assembly != typeof(object).Assembly;
        }

        // Unity's rule: public or [SerializeField], not static, readonly or [NonSerialized], of a type it can store.
        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializableType(f.FieldType);

        static bool IsDelegates(Type t) => typeof(Delegate).IsAssignableFrom(t) || Element(t) is Type e && typeof(Delegate).IsAssignableFrom(e);

        // Null inspector fields of a project component get a value: a string "", a list or array an empty one, a
        // [Serializable] class a new instance. While a scene or prefab is built (EngineLoop.Build, a Resources
        // factory) references are filled too: a GameObject field gets a new child named after the field, a component
        // field the component of that type on the object or its parents (project types) or a new child carrying one.
        // [HideInInspector] fields still get their empty values, but no reference: nothing could have set one in the inspector.
        internal static void Fill(Component c)
        {
            if (c.GetType().Assembly != engine) Fill(c, c.GetType(), c.go, EngineLoop.buildDepth > 0 || EngineLoop.assetDepth > 0, 0);
        }

        static void Fill(object o, Type type, GameObject owner, bool refs, int depth)
        {
            for (Type k = type; k is not null && k.Assembly != engine; k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(Fields))
                {
                    if (!IsSerialized(f) || f.GetValue(o) is not null) continue;
                    Type ft = f.FieldType;
                    if (f.IsDefined(typeof(HideInInspector), false) && typeof(Object).IsAssignableFrom(ft)) continue;
                    object v = null;
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (IsList(ft)) v = Activator.CreateInstance(ft);
                    else if (typeof(Object).IsAssignableFrom(ft)) { if (refs) v = Reference(o, ft, f.Name, owner); }
                    else if (depth < 8 && ft.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) is not null)
                    {
                        v = Activator.CreateInstance(ft, true);
                        Fill(v, ft, owner, refs, depth + 1);
                    }
                    if (v is not null) f.SetValue(o, v);
                }
        }

        static Object Reference(object self, Type ft, string name, GameObject owner)
        {
            // In Unity an unassigned reference field stays null; only this stub creates or looks
            // up an object for it.
            if (ft == typeof(GameObject)) return Child(owner, name);
            if (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || IsCore(ft)) return null;
            if (ft.Assembly != engine)
                for (Transform t = owner.transform; t is not null; t = t.parent)
                    foreach (Component c in t.go.components)
                        if (c != self && ft.IsInstanceOfType(c)) return c;
            return Child(owner, name).AddComponent(ft);
        }

        static GameObject Child(GameObject owner, string name)
        {
            var g = new GameObject(name);
            if (owner.transform is RectTransform) g.transform.ReplaceWith(new RectTransform());
            g.transform.SetParent(owner.transform, false);
            if (owner.asset) EngineLoop.MarkAsset(g);
            return g;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src is null) return original.ShallowCopy();
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(src, map, pairs);
            foreach (var (a, b) in pairs) CopyFields(a, b, a.GetType(), map, 0);
            copy.name = src.name + "(Clone)";
            Transform t = copy.transform;
            if (parent is null) { t.localPosition = src.transform.position; t.localRotation = src.transform.rotation; }
            else t.Attach(parent);
            if (place) { t.position = position; t.rotation = rotation; }
            EngineLoop.Refresh(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name) { active = s.active, tag = s.tag, layer = s.layer };
            if (s.transform is RectTransform) g.transform.ReplaceWith(new RectTransform());
            g.transform.CopyLocal(s.transform);
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (Component c in s.components)
            {
                if (c is Transform) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(d);
                if (c is Behaviour b) ((Behaviour)d).SetEnabledRaw(b.enabled);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in s.transform.children) CopyTree(child.go, map, pairs).transform.Attach(g.transform);
            return g;
        }

        // Engine classes copy all their fields; project classes only what Unity serializes (the rest keeps the
        // constructor's value, as in a Unity copy). Delegates (runtime listeners) are never copied.
        static void CopyFields(object s, object d, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type k = type; k is not null && !IsCore(k); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(Fields))
                    if ((k.Assembly == engine || IsSerialized(f)) && !IsDelegates(f.FieldType))
                        f.SetValue(d, CloneValue(f.GetValue(s), map, depth));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) r.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                    return r;
                case IList l when IsList(v.GetType()):
                    var n = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) n.Add(CloneValue(x, map, depth));
                    return n;
                case IDictionary dict when v.GetType().GetConstructor(Type.EmptyTypes) is not null:
                    var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) nd[e.Key] = CloneValue(e.Value, map, depth);
                    return nd;
            }
            Type t = v.GetType();
            if (t.IsValueType || depth >= 8 || !IsDataClass(t)) return v;
            object copy = t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) is not null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, t, map, depth + 1);
            return copy;
        }
    }
}
