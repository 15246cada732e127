/*
 * Spins the object about the world vertical axis while the left mouse button drags it mostly
 * sideways.
 */
using UnityEngine;

public class ModelMono : MonoBehaviour {
	private Vector3 StartPosition;
    private Vector3 previousPosition;
    private Vector3 offset;
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartPosition = Input.mousePosition;
            previousPosition = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            offset = Input.mousePosition - previousPosition;

            previousPosition = Input.mousePosition;

            if (Mathf.Abs(offset.x) < Mathf.Abs(offset.y))
                return;

            // Cross((x,0,0), forward) is (0,-x,0), so the axis is world down or up depending on
            // drag direction; a (4,3) pixel step turns 5 degrees.
            transform.Rotate(Vector3.Cross(new Vector3(offset.x, 0, 0), Vector3.forward).normalized, offset.magnitude, Space.World);
        }
    }
}
