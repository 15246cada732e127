// The start: blank stand-ins for the art the code loads from Resources, registered by path prefix and shaped as each
// caller uses them: "Sprite/<name>" an object whose SpriteRenderer holds a blank sprite named <name> (MgrSprite),
// "ModelUi/<name>" a hero model for the windows (MgrModel), "Audio/<name>" a one-second clip (MgrMusic).
using UnityEngine;

static class Placeholders
{
    public static void Register()
    {
        Resources.RegisterPrefix("Sprite/", path =>
        {
            GameObject g = new GameObject(Name(path));
            Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
            s.name = g.name;
            g.AddComponent<SpriteRenderer>().sprite = s;
            return g;
        });
        Resources.RegisterPrefix("ModelUi/", path => new GameObject(Name(path)));
        Resources.RegisterPrefix("Audio/", path => AudioClip.Create(Name(path), 44100, 1, 44100, false));
    }

    static string Name(string path) => path.Substring(path.LastIndexOf('/') + 1);
}
