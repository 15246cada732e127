/*
 * A singleton pool of inactive bean and experience objects, keyed by BuildingPoolType. Start
 * builds one queue per type and fills them a little at a time in a coroutine. GetBuildingGO takes
 * an object from the queue, or creates one when the queue is empty, and tags it with its type.
 * RecycleBuildingGO resets the object, hides it and queues it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingPool : MonoBehaviour {
	public static BuildingPool instance;

	public Transform poolObjStay_T;
	public Transform effectShow_T;
	public int initWeaponPoolCount = 2;

	private List<string> buildingGoList;
	private Dictionary<BuildingPoolType, Queue<Transform>> BuildingPoolDic;

	// Use this for initialization
	void Start () {
		// Other scripts reach the pool through instance, which is assigned only when Start runs.
		instance = this;
		BuildingPoolDic = new Dictionary<BuildingPoolType, Queue<Transform>> ();
		buildingGoList = new List<string> ();
		// Queues are keyed by casting 0 to 3 to BuildingPoolType, and buildingGoList is read by
		// the same index, so both orders must match.
		for (int i = 0; i < (int)BuildingPoolType.LENGTH; i++) {
			BuildingPoolDic.Add ((BuildingPoolType)i, new Queue<Transform> ());
		}
		buildingGoList.Add ("Bean_Prefab_1");
		buildingGoList.Add ("Bean_Prefab_2");
		buildingGoList.Add ("Bean_Prefab_3");
		buildingGoList.Add ("Exp_Prefab");
		StartCoroutine (InitWeaponOnStart ());
	}

	/// <summary>
	/// Inits the weapon on start.
	/// Create building prefabs on start.
	/// </summary>
	/// <returns>The weapon on start.</returns>
	private IEnumerator InitWeaponOnStart () {
		// Creates 50 objects of each of the 4 types, 200 in all, waiting 0.01 s after each one so
		// the work is spread over many frames.
		for (int i = 0; i < 50; i++) {
			for (int enumIndex = 0; enumIndex < (int)BuildingPoolType.LENGTH; enumIndex++) {
				Transform t = (Instantiate (Resources.Load (buildingGoList [enumIndex]), Vector3.zero, Quaternion.identity, poolObjStay_T) as GameObject).transform;
				t.gameObject.SetActive (false);
				BuildingPoolDic [(BuildingPoolType)enumIndex].Enqueue (t);
				yield return new WaitForSeconds (0.01f);
			}
		}
	}

	public GameObject GetBuildingGO (BuildingPoolType pType) {
		GameObject go = null;
		if (BuildingPoolDic [pType].Count > 0) {
			go = BuildingPoolDic [pType].Dequeue ().gameObject;
		} else {
			// An empty queue never blocks: a new object is made, and recycling it later adds it to
			// the queue, so the pool grows.
			go = Instantiate (Resources.Load (buildingGoList [(int)pType]) as GameObject, Vector3.zero, Quaternion.identity, poolObjStay_T);

		}
		if (go.GetComponent<BuildingPoolTick> () != null) {
			go.GetComponent<BuildingPoolTick> ().selfType = pType;
		} else {
			go.AddComponent<BuildingPoolTick> ().selfType = pType;
		}
		go.SetActive (true);
		return go;
	}

	public void RecycleBuildingGO (BuildingPoolType pType, Transform t) {
		// Get does not restore scale or position, so a caller must set both after taking an
		// object.
		t.localScale = Vector3.zero;
		t.position = Vector3.zero;
		t.SetParent (poolObjStay_T);
		t.gameObject.SetActive (false);
		BuildingPoolDic [pType].Enqueue (t);
	}
}
