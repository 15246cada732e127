/*
 * Deactivates the object and its children at Start, then schedules DelayFunc through Invoke to
 * reactivate them all after delayTime seconds.
 */
using UnityEngine;

public class Delay : MonoBehaviour
{
	
	
	public float delayTime = 1.0f;
	
	void Start ()
	{
		gameObject.SetActiveRecursively(false);
		Invoke ("DelayFunc", delayTime);
	}
	
	void DelayFunc ()
	{
		gameObject.SetActiveRecursively(true);		
	}
}
