// Engine stand-in: Graphic and MaskableGraphic, the base of the drawn UI components (colour, raycast target).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        static readonly List<Graphic> enabledGraphics = new List<Graphic>();

        public Color color = Color.white;
        public bool raycastTarget = true;

        protected virtual void OnEnable() { if (!enabledGraphics.Contains(this)) enabledGraphics.Add(this); }
        protected virtual void OnDisable() { enabledGraphics.Remove(this); }

        // Enabled graphics not yet destroyed (the event system's raycast looks through these).
        internal static List<Graphic> Live()
        {
            enabledGraphics.RemoveAll(g => g == null);
            return new List<Graphic>(enabledGraphics);
        }
    }

    public abstract class MaskableGraphic : Graphic { }
}
