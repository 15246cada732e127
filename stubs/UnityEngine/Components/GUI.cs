// Engine stand-in: the immediate-mode GUI; nothing is shown, so no button is ever pressed and fields keep their values.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) => false;
        public static string TextField(Rect position, string text) => text;
        public static bool Toggle(Rect position, bool value, string text) => value;
    }

    [Serializable]
    public sealed class GUIStyle
    {
        public int fontSize { get; set; }
    }
}
