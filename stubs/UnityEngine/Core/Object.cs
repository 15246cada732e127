// Engine stand-in: Object, the base of engine objects: name, Unity's null rules, Instantiate, Destroy, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool dead;

        public string name
        {
            get => this is Component c && c.go is not null ? c.go.name : objName;
            set { if (this is Component c && c.go is not null) c.go.name = value; else objName = value; }
        }

        static bool IsNull(Object o) => o is null || o.dead;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => $"{name} ({GetType().FullName})";
        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)Serializer.Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Serializer.Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Serializer.Clone(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Serializer.Clone(original, parent, true, position, rotation);

        // The object goes at the end of the frame in which the delay (scaled time) runs out.
        public static void Destroy(Object obj, float t = 0f) { if (obj is not null) EngineLoop.QueueDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            // For a child object this stub marks its root as kept, whereas Unity logs a warning
            // that DontDestroyOnLoad only works for root GameObjects.
            if (g is not null) g.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type) { List<Object> all = EngineLoop.FindAll(type); return all.Count > 0 ? all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object => EngineLoop.FindAll(typeof(T)).ConvertAll(o => (T)o).ToArray();
    }
}
