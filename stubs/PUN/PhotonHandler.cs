// PUN classic replacement: the "PhotonMono" behaviour that answers requests a frame later and calls callbacks and RPCs by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

internal class PhotonHandler : MonoBehaviour
{
    private static PhotonHandler instance;
    private static readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

    internal static void Later(Action action)
    {
        if (instance == null)
        {
            GameObject go = new GameObject("PhotonMono");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<PhotonHandler>();
        }
        queue.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
    }

    private void Update()
    {
        while (queue.Count > 0 && queue[0].Key != Time.frameCount)
        {
            Action action = queue[0].Value;
            queue.RemoveAt(0);
            action();
        }
    }

    /// <summary>PUN's callback: the named method on every active MonoBehaviour, given arg if it takes one.</summary>
    internal static void Broadcast(string method) { Send(method, new object[0]); }

    internal static void Broadcast(string method, object arg) { Send(method, new[] { arg }); }

    private static void Send(string method, object[] args)
    {
        foreach (MonoBehaviour target in FindObjectsOfType<MonoBehaviour>())
        {
            if (target == null) continue;
            try { if (!Call(target, method, args, false) && args.Length > 0) Call(target, method, new object[0], false); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>Calls the most derived method of that name whose parameters take args (only [PunRPC] ones if rpc).</summary>
    internal static bool Call(MonoBehaviour target, string method, object[] args, bool rpc)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(all))
            {
                if (m.Name != method || rpc && !m.IsDefined(typeof(PunRPC), true)) continue;
                object[] values = Fit(m.GetParameters(), args);
                if (values == null) continue;
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
                return true;
            }
        return false;
    }

    // The arguments as the parameters take them (an enum also from its underlying number, as PUN allows), or null.
    private static object[] Fit(ParameterInfo[] ps, object[] args)
    {
        if (ps.Length != args.Length) return null;
        object[] values = new object[args.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type p = ps[i].ParameterType;
            object a = args[i];
            if (a == null ? p.IsValueType : !p.IsInstanceOfType(a) && !(p.IsEnum && a.GetType() == Enum.GetUnderlyingType(p))) return null;
            values[i] = a != null && p.IsEnum ? Enum.ToObject(p, a) : a;
        }
        return values;
    }
}
