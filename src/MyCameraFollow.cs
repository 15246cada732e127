/*
 * Moves this object by its target's motion each frame, keeping the offset it had at Start.
 */
using UnityEngine;

public class MyCameraFollow : MonoBehaviour
{
    [SerializeField] private Transform target_T;
    private Vector3 distanceV3;

    // Start is called before the first frame update
    private void Start()
    {
        // The offset is captured once, so changing it later means moving the target.
        distanceV3 = transform.position - target_T.position;
    }

    // Update is called once per frame
    private void Update()
    {
        transform.position = distanceV3 + target_T.position;
    }
}
