// Engine stand-in: ToggleGroup, which keeps at most one of its active toggles on.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in toggles.ToArray())
                if (t != toggle && t != null && t.isActiveAndEnabled) t.isOn = false;
        }

        public bool AnyTogglesOn() => toggles.Exists(t => t != null && t.isActiveAndEnabled && t.isOn);
    }
}
