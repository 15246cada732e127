// Engine stand-in: Selectable, the base of the UI controls that take input when interactable.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        protected bool Usable => interactable && isActiveAndEnabled;
    }
}
