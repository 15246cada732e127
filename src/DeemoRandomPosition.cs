/*
 * Moves the object each frame along a sine wave on each axis, with a random phase picked once in
 * Start so that several copies do not move in step.
 */
using UnityEngine;

public class DeemoRandomPosition : MonoBehaviour {
    private float rangeX;
    private float rangeY;
    private float rangeZ;
	public float x = 5f;
	public float y = 5f;
	public float z = 5f;
    // Use this for initialization
    void Start () 
    {
        rangeX = Random.Range(0f, x);
        rangeY = Random.Range(0f, y);
        rangeZ = Random.Range(0f, z);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Multiplying by deltaTime makes the sine a velocity, so over time each axis swings about
        // x, y or z units either side of a centre.
        Vector3 pos = new Vector3(Time.deltaTime * Mathf.Sin(Time.time + rangeX) * x, Time.deltaTime * Mathf.Sin(Time.time + rangeY) * y, Time.deltaTime * Mathf.Sin(Time.time + rangeZ) * z);
        transform.position += pos;
	}
}
