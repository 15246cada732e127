// TEMPORARY shared skeleton so that every helper compiles against the same core names.
// The core helper replaces these declarations with full files (Object.cs, GameObject.cs, ...) and deletes this file.
namespace UnityEngine
{
    public partial class Object { }
    public partial class GameObject : Object { }
    public partial class Component : Object { }
    public partial class Behaviour : Component { }
    public partial class MonoBehaviour : Behaviour { }
    public partial class Transform : Component { }
    public partial class RectTransform : Transform { }
}
