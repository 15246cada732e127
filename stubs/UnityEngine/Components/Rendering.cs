// Engine stand-in: renderers, materials, sprites, text meshes and the camera; nothing is drawn, they keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material own;

        // Each renderer gets its own copy of its material the first time it asks for it (a copied renderer too), as in Unity.
        public Material material
        {
            get
            {
                if (own == null || own.user != this) own = new Material(own) { user = this };
                return own;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors;
        internal Renderer user;

        internal Material(Material source) { if (source?.colors != null) colors = new Dictionary<string, Color>(source.colors); }

        // A colour never set is the shader's default, white.
        public Color GetColor(string name) => colors != null && colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) => (colors ??= new Dictionary<string, Color>())[name] = value;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    // A blank picture: only its name tells which one it stands for.
    public sealed class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
    }

    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
    }
}
