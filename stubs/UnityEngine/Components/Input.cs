// Engine stand-in: Input, plain state with no device behind it; the start may set the mouse and the axes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly bool[] held = new bool[3];
        static readonly int[] pressFrame = { -1, -1, -1 };

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => held[button] && pressFrame[button] == Time.frameCount;
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        // An axis's button is held while the axis is off centre.
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0f;

        // Set between frames: a press counts as "down" during the next frame.
        public static void SetMouseButton(int button, bool down)
        {
            if (down && !held[button]) pressFrame[button] = Time.frameCount + 1;
            held[button] = down;
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }
}
