// Engine stand-in: the frame loop that the start and the tests step, and the lifecycle, coroutines, Invoke and Destroy it drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> live = new List<Component>(), starting = new List<Component>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly string[] frameMessages = { "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI" };
        internal static int buildDepth, assetDepth;
        const double Slack = 1e-5; // float steps that add up to a due time count as reaching it
        enum Phase { Update, EndOfFrame }

        sealed class Invocation { public MonoBehaviour owner; public string name; public double due; public float rate; public bool done; }

        // One frame of dt seconds: pending scene load, fixed steps (FixedUpdate, physics), Update, Invoke, coroutines,
        // LateUpdate, OnGUI, end-of-frame coroutines, then the objects whose Destroy is due.
        public static void Step(float dt)
        {
            SceneManager.LoadPending();
            Time.Advance(dt);
            RunStarts();
            while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + Slack)
            {
                Time.BeginFixed();
                RunStarts();
                Each("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Time.EndFixed();
            }
            RunStarts();
            Each("Update");
            RunInvokes();
            Resume(Phase.Update);
            RunStarts();
            Each("LateUpdate");
            // OnGUI runs once per frame here, whereas Unity calls OnGUI several times per frame,
            // once for each GUI event such as Layout and Repaint.
            Each("OnGUI");
            Resume(Phase.EndOfFrame);
            RunDestroys();
        }

        // Runs frames of dt until the simulated clock has advanced by seconds (the last frame may be shorter).
        public static void RunFor(float seconds, float dt = 1f / 30f)
        {
            for (double left = seconds; left > 1e-6; left -= dt) Step((float)Math.Min(dt, left));
        }

        // Builds objects as a scene or a prefab would be loaded: null inspector fields are filled (see Serializer.Fill),
        // and Awake/OnEnable run only when the whole build is done. SceneManager runs each scene builder through this.
        public static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth == 0) foreach (GameObject g in objects.ToArray()) if (g.transform.parent is null) Refresh(g);
        }

        // Destroys every object (with OnDisable/OnDestroy), stops all coroutines and invokes, and resets the clock,
        // the loaded scene, the Resources cache and the in-memory PlayerPrefs; registrations are kept.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent is null) DestroyNow(g);
            objects.Clear(); live.Clear(); starting.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
            buildDepth = assetDepth = 0;
            Time.Reset();
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
        }

        internal static T AsAsset<T>(Func<T> make)
        {
            assetDepth++;
            try { return make(); }
            finally { assetDepth--; }
        }

        internal static void MarkAsset(GameObject g)
        {
            foreach (Transform t in g.GetComponentsInChildren<Transform>(true)) { t.go.asset = true; objects.Remove(t.go); }
            live.RemoveAll(c => c.go.asset);
        }

        internal static List<Object> FindAll(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject g in objects)
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) list.Add(g);
                foreach (Component c in g.components) if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        // ---- messages ----

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t is not null && m is null; t = t.BaseType)
                foreach (MethodInfo x in t.GetMethods(all))
                    if (x.Name == name && x.GetParameters().Length <= 1) { m = x; break; }
            return methods[(type, name)] = m;
        }

        static object Run(object target, MethodInfo m, object arg)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        // Calls the named method of c if it has one (a message takes no argument; withArg also allows one).
        internal static bool Call(Component c, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m is null || !withArg && m.GetParameters().Length > 0) return false;
            Run(c, m, arg);
            return true;
        }

        // ---- lifecycle ----

        internal static Component AddComponent(GameObject g, Type type)
        {
            if (type == typeof(Transform)) return g.transform;
            if (type == typeof(RectTransform))
            {
                if (g.transform is not RectTransform) g.transform.ReplaceWith(new RectTransform());
                return g.transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in r.types) if (g.GetComponent(t) is null) AddComponent(g, t);
            var c = (Component)Activator.CreateInstance(type, true);
            g.Attach(c);
            Serializer.Fill(c);
            Sync(c);
            return c;
        }

        // Brings every component under g in line with its activation: Awake once, then OnEnable/OnDisable.
        internal static void Refresh(GameObject g)
        {
            if (buildDepth > 0 || g.asset || g.dead) return;
            foreach (Component c in g.components.ToArray()) Sync(c);
            foreach (Transform t in g.transform.children.ToArray()) Refresh(t.go);
        }

        internal static void Sync(Component c)
        {
            GameObject g = c.go;
            if (buildDepth > 0 || g is null || g.asset || c.dead) return;
            if (!c.awoken && g.activeInHierarchy)
            {
                c.awoken = true;
                foreach (string msg in frameMessages) if (Method(c.GetType(), msg) is not null) { live.Add(c); break; }
                Call(c, "Awake");
            }
            bool act = g.activeInHierarchy;
            if (!act && c is MonoBehaviour mb && mb.running > 0) StopRoutines(mb, co => true);
            bool want = act && !c.dead && (c is not Behaviour b || b.enabled);
            if (want == c.on) return;
            c.on = want;
            if (want && !c.started) starting.Add(c);
            Call(c, want ? "OnEnable" : "OnDisable");
        }

        static void RunStarts()
        {
            while (starting.Count > 0)
            {
                Component[] batch = starting.ToArray();
                starting.Clear();
                foreach (Component c in batch)
                    if (c.on && !c.started && !c.dead) { c.started = true; Call(c, "Start"); }
            }
        }

        static void Each(string msg)
        {
            foreach (Component c in live.ToArray())
                if (c.on && c.started && !c.dead) Call(c, msg);
        }

        internal static void QueueDestroy(Object o, float delay) => doomed.Add((o, Time.now + delay));

        static void RunDestroys()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var d in doomed.ToArray())
                    if (d.at <= Time.now + Slack) { doomed.Remove(d); DestroyNow(d.obj); any = true; }
            }
            live.RemoveAll(c => c.dead);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.dead) return;
            if (o is GameObject g)
            {
                Kill(g);
                g.transform.Attach(null);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component. Destroy the GameObject instead.");
            else if (o is Component c) { Kill(c); c.go?.components.Remove(c); }
            else o.dead = true;
        }

        static void Kill(GameObject g)
        {
            foreach (Transform t in g.transform.children.ToArray()) Kill(t.go);
            foreach (Component c in g.components.ToArray()) Kill(c);
            g.dead = true;
            objects.Remove(g);
        }

        static void Kill(Component c)
        {
            if (c.dead) return;
            if (c.on) { c.on = false; Call(c, "OnDisable"); }
            if (c is MonoBehaviour mb) { StopRoutines(mb, co => true); Unschedule(mb, null); }
            if (c.awoken) Call(c, "OnDestroy");
            c.dead = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour owner, string methodName, object value)
        {
            MethodInfo m = Method(owner.GetType(), methodName);
            if (m is null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            return StartRoutine(owner, Run(owner, m, value) as IEnumerator, methodName);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine is null) return null;
            if (owner.dead || owner.go is null || owner.go.asset || !owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine, name = name };
            co.stack.Push(routine);
            routines.Add(co);
            owner.running++;
            Advance(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in routines.ToArray())
                if (!co.done && co.owner == (object)owner && which(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            co.owner.running--;
            routines.Remove(co);
        }

        // Runs the routine to its next yield; a yielded IEnumerator runs nested, at once.
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); if (!co.done) Finish(co); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Finish(co);
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                co.wait = y;
                co.frame = Time.frameCount;
                co.until = y is WaitForSeconds w ? Time.now + w.seconds : y is WaitForSecondsRealtime r ? Time.real + r.seconds : 0;
                return;
            }
        }

        // A routine waits at least until the next frame, except for WaitForEndOfFrame.
        static bool Ready(Coroutine co, Phase phase)
        {
            if (co.wait is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
            if (phase != Phase.Update || Time.frameCount <= co.frame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.now + Slack >= co.until;
                case WaitForSecondsRealtime _: return Time.real + Slack >= co.until;
                case Coroutine c: return c.done;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void Resume(Phase phase)
        {
            foreach (Coroutine co in routines.ToArray())
                if (!co.done && Ready(co, phase)) Advance(co);
        }

        // ---- Invoke ----

        internal static void Schedule(MonoBehaviour owner, string name, float time, float rate) =>
            invokes.Add(new Invocation { owner = owner, name = name, due = Time.now + time, rate = rate });

        internal static void Unschedule(MonoBehaviour owner, string name)
        {
            foreach (Invocation i in invokes) if (i.owner == (object)owner && (name is null || i.name == name)) i.done = true;
        }

        // Invokes fire on inactive objects and disabled scripts too, as in Unity; once per frame at most.
        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.done || Time.now + Slack < i.due) continue;
                if (i.rate > 0f) i.due += i.rate; else i.done = true;
                if (!Call(i.owner, i.name)) Debug.LogError($"Trying to Invoke method: {i.owner.GetType().Name}.{i.name} couldn't be called.");
            }
            invokes.RemoveAll(i => i.done || i.owner.dead);
        }
    }
}
