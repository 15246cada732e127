// Engine stand-in: EventSystem, the current event system and its raycast against the UI graphics.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }

        // Graphics under the pointer's screen position, topmost (last drawn) first. As on a screen-space overlay
        // canvas, a RectTransform's world position is in screen pixels; only active graphics with raycastTarget count.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<(List<int> order, GameObject go)> hits = new List<(List<int>, GameObject)>();
            foreach (Graphic g in Graphic.Live())
                if (g.raycastTarget && g.isActiveAndEnabled && Contains(g.transform as RectTransform, eventData.position))
                    hits.Add((DrawOrder(g.transform), g.gameObject));
            hits.Sort((a, b) => Compare(b.order, a.order));
            foreach (var h in hits) raycastResults.Add(new RaycastResult { gameObject = h.go });
        }

        static bool Contains(RectTransform rt, Vector2 p)
        {
            if (rt == null) return false;
            Vector3 s = rt.lossyScale, c = rt.position;
            float w = rt.sizeDelta.x * Mathf.Abs(s.x), h = rt.sizeDelta.y * Mathf.Abs(s.y);
            return new Rect(c.x - w * rt.pivot.x, c.y - h * rt.pivot.y, w, h).Contains(p);
        }

        // Sibling indices from the root down: depth-first drawing order, so a greater one is drawn later, on top.
        static List<int> DrawOrder(Transform t)
        {
            List<int> order = new List<int>();
            for (; t != null; t = t.parent) order.Insert(0, t.GetSiblingIndex());
            return order;
        }

        static int Compare(List<int> a, List<int> b)
        {
            for (int i = 0; i < a.Count && i < b.Count; i++)
                if (a[i] != b[i]) return a[i].CompareTo(b[i]);
            return a.Count.CompareTo(b.Count);
        }
    }
}
