// Engine stand-in: GridLayoutGroup, a marker for a container whose children form a list (no layout is computed here).
namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour { }
}
