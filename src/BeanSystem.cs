/*
 * A pooled collectible bean that hops from a death position to its resting spot and, when the
 * local player's own character touches it, asks the game manager to make it fly. BeginFly then
 * pulls the bean toward that player, grants experience by bean type and returns the bean to the
 * pool through BuildingPoolTick. isLock keeps one bean from sending two fly requests, and
 * OnDisable clears it so a recycled bean can be collected again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BeanSystem : MonoBehaviour {
	[HideInInspector]
	public int beanID = 0;
	[HideInInspector]
	public int beanExp = 0;

	// (1 = 白球 2 = 蓝球 3 = 金球)
	[HideInInspector]
	public int beanType = 1;

	public SpriteRenderer beanIcon;//种子显示(大小)

	/// <summary>
	/// Set on the first qualifying touch so only one BeanWannaFly request goes out for this bean.
	/// </summary>
	private bool isLock = false;

	private Sequence myJumpSeq;

	/// <summary>
	/// 开始飞向玩家,播放VFX
	/// </summary>
	public void BeginFly (int playerID) {
		PlayerCtrl targetPlayer = RoomDataGuiShow.instance.GetPlayerCtrl (playerID);
		if (targetPlayer != null) {
			StartCoroutine (FlyToPlayer (targetPlayer));
		} else {
			DebugGame.LogError ("豆子追踪玩家为空playerID=" + playerID);
			// With no player to fly to, the bean goes straight back to the pool and grants no
			// experience.
			GetComponent<BuildingPoolTick> ().DestorySelf ();
		}
	}

	public void UpdatePosition (Vector3 _locPos, Vector3 _deathPos, bool _isDeath) {
		if (!_isDeath) {
			transform.position = _locPos;
		} else {
			//初始位置使用玩家死亡位置
			transform.position = _deathPos;

			StartCoroutine (AddBeansObj_Delay (gameObject, _locPos));
		}
	}

	private IEnumerator AddBeansObj_Delay (GameObject obj, Vector3 targetPos) {
		// One jump of height 0.75 over 0.5 seconds, kept in myJumpSeq so FlyToPlayer can cut it
		// short.
		myJumpSeq = obj.transform.DOJump (targetPos, 0.75f, 1, 0.5f).SetEase (Ease.Linear);
		yield return new WaitForSeconds(0);
	}

	/// <summary>
	/// 飞向玩家协成
	/// </summary>
	/// <returns>The to player.</returns>
	/// <param name="pc">Pc.</param>
	private IEnumerator FlyToPlayer (PlayerCtrl pc) {
		//停止跳跃动画
		if (myJumpSeq != null && myJumpSeq.IsPlaying ()) {
			myJumpSeq.Kill ();
		}

		// Each frame closes 30% of the remaining gap, so a distance of 10 becomes 7, then 4.9, and
		// so on until it is within 0.3.
		while (pc != null && Vector3.Distance (pc.transform.position, transform.position) > 0.3f) {		
			transform.position = Vector3.Lerp (transform.position, pc.transform.position ,0.3f);
			yield return null;
		}
		int exp = 0;
		System.Random rd = new System.Random ();
		switch (beanType) {
		case 1:
			// The upper bound of Next is exclusive, so this gives 1 to 4.
			exp = rd.Next (1, 5);
			break;
		case 2:
			exp = 10;
			break;
		case 3:
			exp = 50;
			break;
		default:
			exp = rd.Next (1, 5);
			break;
		}
		// A player destroyed on the way gets nothing; the bean still goes back to the pool.
		if (pc != null) {
			pc.EatBean (beanID, exp, beanType);
		}
		GetComponent<BuildingPoolTick> ().DestorySelf ();
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerEnter (Collider other) {
		//player吃豆子，播放获得豆子的VFX
		if (!isLock) {
			if (other.tag == "Player") {
				PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl> ();
				// Only the client that owns the touching character reports it, so one touch gives
				// one request.
				if (pc != null && pc.photonView.isMine) {
					isLock = true;
					MyGameManager.Instance.BeanWannaFly (beanID, pc.PlayerID);
				}
			}
		}
	}

	private void OnDisable () {
		isLock = false;
	}
}
