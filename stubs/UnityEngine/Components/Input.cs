// Engine stand-in: Input, plain state with no device behind it: no button is held and every axis is centred.
namespace UnityEngine
{
    public class Input
    {
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static float GetAxis(string axisName) => 0f;
        // An axis's button is held while the axis is off centre.
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0f;
    }
}
