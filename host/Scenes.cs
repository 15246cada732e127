// The start: the scenes of the build, registered with the engine: "Scene_Ui" (index 0), then each map of the map
// table (refMapList) by its name, the guide map among them.
using UnityEngine;
using UnityEngine.SceneManagement;

static class Scenes
{
    public static void Register()
    {
        SceneManager.RegisterScene("Scene_Ui", 0, SceneUi.Build);
        JsonValue maps = JsonUtility.ToObjectFromJS(Resources.Load<TextAsset>("RefData/refMapList").text).Get("root");
        for (int i = 0; i < maps.GetLength(); i++)
            SceneManager.RegisterScene(maps.Get(i).Get("MapName").GetString(), i + 1, SceneBattle.Build);
    }
}
