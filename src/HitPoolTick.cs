/*
 * A lifetime timer for pooled hit effects. DestorySelf with 0 recycles the object at once, and a
 * positive value sets the timer. Update counts down only after Born, then recycles through
 * WeaponPool.
 */
using UnityEngine;

public class HitPoolTick : MonoBehaviour {
	public HitPoolType selfType;
	bool isliving = false;
	/// <summary>
	/// The large default keeps an effect alive when no timer has been set.
	/// </summary>
	float destroyTime = 360000f;

	public void DestorySelf (float s = 0f) {
		if (s <= 0f) {
			isliving = false;
			WeaponPool.instance.RecycleHitGO (selfType, transform);
		} else {
			destroyTime = s;
		}
	}

	public void Born(){
		isliving = true;
		destroyTime = 360000f;
	}

	private void Update () {
		if (isliving) {
			destroyTime -= Time.deltaTime;
			if (destroyTime < 0) {
				isliving = false;
				WeaponPool.instance.RecycleHitGO (selfType, transform);
			}
		}
	}
}
