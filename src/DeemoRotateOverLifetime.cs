/*
 * Sets the object's rotation each frame to rotateSpeed scaled by a curve, which is evaluated on
 * the time since the last enable divided by time, in local or world space.
 */
using UnityEngine;

public class DeemoRotateOverLifetime : MonoBehaviour {
    public AnimationCurve rotateCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    public bool isLocal = true;
    public Vector3 rotateSpeed ;
    public float time ;
    private float _sleepTime;
    // Use this for initialization
    void OnEnable() 
    {
        // Re-enabling the object restarts the curve from its beginning.
        _sleepTime = Time.time;
    }
	
    // Update is called once per frame
    void Update () 
    {
        
        // Progress is elapsed seconds over time. With the default linear curve, time=2 and 1
        // second elapsed, each axis is at half of rotateSpeed. Past 1, the curve's wrap mode
        // decides the value.
        float x = rotateSpeed.x * rotateCurve.Evaluate( (Time.time - _sleepTime) / time);
        float y = rotateSpeed.y * rotateCurve.Evaluate( (Time.time - _sleepTime) / time);
        float z = rotateSpeed.z * rotateCurve.Evaluate( (Time.time - _sleepTime) / time);
        
        if (isLocal)
        {
            transform.localRotation = Quaternion.Euler(x,y,z);    
        }
        else
        {
            transform.rotation = Quaternion.Euler(x,y,z);    
        }
        
    }
}
