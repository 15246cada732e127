/*
 * Records which pool queue an object belongs to, so DestorySelf can return it there.
 */
using UnityEngine;

public class BuildingPoolTick : MonoBehaviour {
	public BuildingPoolType selfType;

	public void DestorySelf () {
		BuildingPool.instance.RecycleBuildingGO (selfType, transform);
	}
}
