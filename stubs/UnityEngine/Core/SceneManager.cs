// Engine stand-in: SceneManager, loading the scenes whose builders the start registered; Scene and LoadSceneMode.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }

        // Root objects of the loaded scene (not those kept by DontDestroyOnLoad).
        public GameObject[] GetRootGameObjects() =>
            EngineLoop.objects.FindAll(g => g.transform.parent is null && !g.keep).ToArray();
    }

    public static class SceneManager
    {
        static readonly List<(string name, int index, Action build)> scenes = new List<(string, int, Action)>();
        static (string name, int index, Action build)? pending;
        static Scene active = new Scene { name = "", buildIndex = -1 };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(s => s.name == name || s.index == buildIndex);
            scenes.Add((name, buildIndex, build));
        }

        public static Scene GetActiveScene() => active;

        // As in Unity the scene changes on the next frame: at the start of the next EngineLoop.Step.
        public static void LoadScene(string sceneName) => Queue(scenes.FindIndex(s => s.name == sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Queue(scenes.FindIndex(s => s.index == sceneBuildIndex), "#" + sceneBuildIndex);

        static void Queue(int i, string label)
        {
            if (i < 0) Debug.LogError($"Scene '{label}' couldn't be loaded because it has not been added to the build settings.");
            else pending = scenes[i];
        }

        // Destroys every root object not kept by DontDestroyOnLoad, builds the scene, then raises sceneLoaded.
        internal static void LoadPending()
        {
            while (pending is { } s)
            {
                pending = null;
                foreach (GameObject g in active.GetRootGameObjects()) EngineLoop.DestroyNow(g);
                active = new Scene { name = s.name, buildIndex = s.index };
                EngineLoop.Build(s.build);
                if (sceneLoaded is null) continue;
                foreach (Action<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
                {
                    try { h(active, LoadSceneMode.Single); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }

        internal static void Reset()
        {
            pending = null;
            active = new Scene { name = "", buildIndex = -1 };
            sceneLoaded = null;
        }
    }
}
