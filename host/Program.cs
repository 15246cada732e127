// The start: settings, the lobby server stand-in, the scenes, then frames in step with the wall clock and the
// player's commands from standard input (show, click, down, up, drag, type, toggle, wait, quit).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const float Frame = 1f / 30f;
    static GameObject pressed;

    static int Main(string[] args)
    {
        string server = null, device = null, data = null;
        bool guide = false;
        for (int i = 0; i < args.Length; i++)
        {
            string a = args[i], v = i + 1 < args.Length ? args[i + 1] : null;
            if (a == "--guide") { guide = true; continue; }
            if (v == null || (a != "--server" && a != "--device" && a != "--data"))
            {
                Console.Error.WriteLine("usage: Host [--server HOST:PORT] [--device ID] [--data DIR] [--guide]");
                return 2;
            }
            if (a == "--server") server = v; else if (a == "--device") device = v; else data = v;
            i++;
        }
        Start(server, device, data, guide);
        Run();
        return 0;
    }

    // Settings, the lobby server stand-in at the address, placeholders and scenes, then the load of "Scene_Ui".
    public static void Start(string server, string device, string data, bool guide)
    {
        string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        Application.persistentDataPath = data ?? Path.Combine(home.Length > 0 ? home : Path.GetTempPath(), ".game-host");

        // The address McDebugCheat keeps ("localSetIpPort") is where MyIOPhotonListener connects; an option replaces it.
        server ??= PlayerPrefs.GetString("localSetIpPort");
        if (server.Length == 0) server = "127.0.0.1:5055";
        McDebugCheat.IpAndPort = server;
        McDebugCheat.IsOpenGuideAndCG = guide;
        // MgrLogin logs in with the device id: an option (kept in PlayerPrefs for later starts) replaces the machine's.
        device ??= PlayerPrefs.GetString("HostDeviceId", null);
        if (device != null) { PlayerPrefs.SetString("HostDeviceId", device); SystemInfo.deviceUniqueIdentifier = device; }
        // The server's clock follows the simulated one, so countdowns agree on both sides.
        int born = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        Lobby.Rows.Clock = () => born + (int)Time.realtimeSinceStartup;
        // The lobby server keeps its accounts in the data folder between starts.
        Lobby.LobbyServer.Start(server, Path.Combine(Application.persistentDataPath, "lobby.json"));

        Placeholders.Register();
        Scenes.Register();
        SceneManager.LoadScene(0);
    }

    // Frames run at the wall clock's pace; a command is taken between two frames. End of input quits.
    static void Run()
    {
        var input = new BlockingCollection<string>();
        new Thread(() => { for (string l; (l = Console.ReadLine()) != null;) input.Add(l); input.CompleteAdding(); }) { IsBackground = true }.Start();
        Stopwatch clock = Stopwatch.StartNew();
        double simulated = 0;
        while (true)
        {
            int due = (int)Math.Max(0, (simulated - clock.Elapsed.TotalSeconds) * 1000);
            if (input.TryTake(out string line, due))
            {
                Console.WriteLine("> " + line);
                string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                if (w[0] == "quit") return;
                Execute(w[0], w.Length > 1 ? w[1] : "");
                simulated = clock.Elapsed.TotalSeconds;
                continue;
            }
            if (input.IsCompleted) return;
            EngineLoop.Step(Frame);
            simulated += Frame;
        }
    }

    // One command other than quit, as typed: wait runs that much simulated time at once.
    public static void Execute(string verb, string rest)
    {
        if (verb != "wait") Command(verb, rest);
        else if (Num(rest, out float s)) EngineLoop.RunFor(s, Frame);
        else Console.WriteLine("wait SECONDS");
    }

    static bool Num(string s, out float f) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

    // A pointer's events on the object (or the nearest parent that handles each), as a player's touch reaches it.
    static void Command(string verb, string rest)
    {
        if (verb == "show") { Show(); return; }
        if (!new[] { "click", "down", "up", "drag", "type", "toggle" }.Contains(verb)) { Console.WriteLine("unknown command: " + verb); return; }
        string[] a = rest.Split(' ');
        string path = verb == "drag" || verb == "type" ? a[0] : rest;
        GameObject go = Resolve(path);
        if (go == null) { Console.WriteLine("no such active object: " + path); return; }
        var e = new PointerEventData(EventSystem.current) { pointerPress = go, pointerEnter = go, position = go.transform.position };
        e.pressPosition = e.position;
        if (verb == "type")
        {
            InputField field = go.GetComponent<InputField>();
            if (field == null) Console.WriteLine("not an input field: " + path);
            else field.text = rest.Length > path.Length ? rest.Substring(path.Length + 1) : "";
            return;
        }
        if (verb == "toggle" && go.GetComponent<Toggle>() == null) { Console.WriteLine("not a toggle: " + path); return; }
        float dx = 0f, dy = 0f;
        if (verb == "drag" && (a.Length < 3 || !Num(a[1], out dx) || !Num(a[2], out dy))) { Console.WriteLine("drag PATH DX DY"); return; }
        // A drag moves a finger already down (down PATH, drag..., up PATH) in two steps, as a moving touch reports it.
        if (verb != "up" && verb != "drag") ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler);
        if (verb == "drag")
        {
            ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.beginDragHandler);
            e.delta = new Vector2(dx, dy) * 0.5f;
            for (int i = 0; i < 2; i++) { e.position += e.delta; ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.dragHandler); }
            return;
        }
        // A finger lifted over another object than the one pressed: that object's enter, the pressed one's up and end of drag,
        // then that object's exit.
        GameObject over = verb == "up" && pressed != null && pressed != go ? go : null;
        if (over != null) { ExecuteEvents.ExecuteHierarchy(over, e, ExecuteEvents.pointerEnterHandler); go = e.pointerPress = pressed; }
        pressed = verb == "down" ? go : verb == "up" ? null : pressed;
        if (verb != "down") ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerUpHandler);
        if (verb == "up") ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.endDragHandler);
        if (over != null) ExecuteEvents.ExecuteHierarchy(over, e, ExecuteEvents.pointerExitHandler);
        if (verb == "click" || verb == "toggle") ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerClickHandler);
    }

    // Root objects in the order made: the loaded scene's and those kept across scenes.
    static IEnumerable<GameObject> Roots() =>
        UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);

    // Children of one parent that share a name are told apart as NAME#1, NAME#2... (the first keeps the bare name).
    static string Step(Transform t)
    {
        if (t.parent == null) return t.name;
        int n = 0;
        for (int i = 0; i < t.parent.childCount && t.parent.GetChild(i) != t; i++) if (t.parent.GetChild(i).name == t.name) n++;
        return n == 0 ? t.name : t.name + "#" + n;
    }

    static GameObject Resolve(string path)
    {
        string[] parts = path.Split('/');
        foreach (GameObject root in Roots())
        {
            Transform t = root.transform;
            if (Step(t) != parts[0]) continue;
            for (int i = 1; i < parts.Length && t != null; i++)
            {
                Transform next = null;
                for (int c = 0; c < t.childCount && next == null; c++) if (Step(t.GetChild(c)) == parts[i]) next = t.GetChild(c);
                t = next;
            }
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }

    // Every visible text, toggle, input field, image (with a sprite) and object a pointer reaches ("(button)") of the active
    // objects, and in battle the local hero's and each bean's position, one line each, under a "== PATH" line for each window:
    // a canvas's panel or an object whose view script (BaseMono) is outermost.
    static void Show()
    {
        foreach (GameObject root in Roots()) Show(root.transform, Step(root.transform), false);
    }

    static void Show(Transform t, string path, bool inWindow)
    {
        CanvasGroup g = t.GetComponent<CanvasGroup>();
        if (!t.gameObject.activeInHierarchy || g != null && g.alpha <= 0f) return;
        bool panel = t.parent != null && t.parent.parent == null && t.parent is RectTransform && t.GetComponentsInChildren<BaseMono>().Length == 0;
        if (panel || !inWindow && t.GetComponent<BaseMono>() != null) Console.WriteLine("== " + path);
        inWindow |= t.GetComponent<BaseMono>() != null;
        if (t.GetComponent<Text>() is Text x && x.enabled && x.text.Length > 0) Console.WriteLine(path + ": " + x.text);
        if (t.GetComponent<Toggle>() is Toggle o) Console.WriteLine(path + ": [" + (o.isOn ? "on" : "off") + "]");
        if (t.GetComponent<InputField>() is InputField f) Console.WriteLine(path + ": \"" + f.text + "\"");
        if (t.GetComponent<Image>() is Image i && i.enabled && i.sprite != null) Console.WriteLine(path + ": <" + i.sprite.name + ">");
        else if (t.GetComponent<Toggle>() == null && t.GetComponents<IEventSystemHandler>().Length > 0) Console.WriteLine(path + ": (button)");
        if (t.GetComponent<PlayerCtrl>() is PlayerCtrl p && p == PlayerCtrl.LocalPlayerInstance || t.GetComponent<BeanSystem>() != null) Console.WriteLine(path + ": at " + t.position);
        for (int c = 0; c < t.childCount; c++) Show(t.GetChild(c), path + "/" + Step(t.GetChild(c)), inWindow);
    }
}
