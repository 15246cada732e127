using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Starts the program as the start (host/) does, on a fresh engine, a fresh lobby server and a fresh
/// device and data folder (unless given), and drives it with the start's own commands.</summary>
static class Game
{
    static int port = 7000;

    public static void Start(string device = null, Action beforeLogin = null, string data = null)
    {
        EngineLoop.Reset();
        FreshSingletons();
        BaseProtocolRequest.protocolList.Clear();
        BaseProtocolRequest.netWattingList.Clear();
        port++;
        data ??= Path.Combine(Path.GetTempPath(), "game-tests", Environment.ProcessId + "-" + port);
        Program.Start("127.0.0.1:" + port, device ?? "device-" + port, data, false);
        EngineLoop.Step(1f / 30f);
        beforeLogin?.Invoke();
        EngineLoop.RunFor(3f);
    }

    // The managers, windows, tables and the PUN client start empty, as in a new process.
    static void FreshSingletons()
    {
        foreach (Type t in typeof(MgrMain).Assembly.GetTypes())
            for (Type b = t.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && !b.ContainsGenericParameters && (b.GetGenericTypeDefinition() == typeof(BaseMgrSingleton<>)
                    || b.GetGenericTypeDefinition() == typeof(BaseRefDataSingleton<>) || b.GetGenericTypeDefinition() == typeof(BaseWndSingleton<,>)))
                    b.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        MgrBroadCast.broadCastItemList.Clear();
        // The PUN client starts disconnected and with no rooms.
        foreach (Type t in new[] { typeof(PhotonNetwork), typeof(PhotonNetwork).Assembly.GetType("PhotonHandler") })
            foreach (FieldInfo f in t.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                if (f.IsInitOnly) (f.GetValue(null) as IList)?.Clear();
                else f.SetValue(null, null);
        PlayerCtrl.LocalPlayerInstance = null;
    }

    public static void Do(string command)
    {
        string[] w = command.Split(' ', 2);
        Program.Execute(w[0], w.Length > 1 ? w[1] : "");
        EngineLoop.RunFor(1f);
    }

    /// <summary>What the start's show command prints.</summary>
    public static string Show()
    {
        TextWriter console = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try { Program.Execute("show", ""); }
        finally { Console.SetOut(console); }
        return text.ToString();
    }
}
