/*
 * A timed area effect that tells each player character when it enters or leaves the zone through
 * AreaNumber. While an enemy character owned by this client stays inside, its time in the zone is
 * added up per PlayerID. Each full interval sends a hit-effect RPC to all clients and applies
 * damage credited to fromPC. Start_CircleSkill sets the side, the interval and the lifetime. On
 * disable, the area record is cleared from every listed player.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 火烧,雾气，光环等区域显示控制
/// </summary>
public class FireSmokeSystem : MonoBehaviour {
	public int AreaNumber;

	//技能发射者
	[HideInInspector]
	public PlayerCtrl fromPC = null;
	//队伍ID
	private int _skillSideID = 0;
	//烟圈技能
	private int _damage = 1;
	/// <summary>
	/// Time each player has spent inside since their last damage tick. Entries stay after a player
	/// leaves, so a returning player keeps any leftover time.
	/// </summary>
	private Dictionary<int, float> continueHitCounterDic = new Dictionary<int, float> ();
	/// <summary>
	/// Number of damage ticks applied to each player.
	/// </summary>
	private Dictionary<int, int> continueHitTimesCounterDic = new Dictionary<int, int> ();
	private float continueIntervalTime = 1.0f;


	/// <summary>
	/// 开始生效
	/// </summary>
	public void Start_CircleSkill (float stayTime, int sideID, float intervalTime = 1.0f) {
		_skillSideID = sideID;
		continueIntervalTime = intervalTime;
		PoolTick pt = GetComponent<PoolTick> ();
		if (pt != null) {
			// The lifetime goes to PoolTick, which removes the zone after stayTime.
			pt.DestorySelf (stayTime);
		}
	}

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerEnter (Collider other) {
		if (other.gameObject != null && other.tag == "Player") {
			PlayerCtrl pc = other.GetComponent<PlayerCtrl> ();
			if (pc == null) {
				return;
			}
			pc.PlayerChangeAreaForFireSmoke (AreaNumber, true);
		}
	}

	/// <summary>
	/// Raises the trigger stay event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerStay (Collider other) {
		if (other.gameObject != null && other.tag == "Player") {
			PlayerCtrl pc = other.GetComponent<PlayerCtrl> ();
			if (pc == null) {
				return;
			}
			pc.PlayerChangeAreaForFireSmoke (AreaNumber, true);
			// Damage is applied only on the client that owns the victim, so each tick counts once,
			// and players on the caster's side are skipped.
			if (pc.photonView.isMine && pc.SideID != _skillSideID) {
				if (continueHitCounterDic.ContainsKey (pc.PlayerID)) {
					continueHitCounterDic [pc.PlayerID] += Time.deltaTime;
					if (continueHitCounterDic [pc.PlayerID] >= continueIntervalTime) {
						//一秒效果
						continueHitCounterDic [pc.PlayerID] -= continueIntervalTime;
						continueHitTimesCounterDic [pc.PlayerID] += 1;
						pc.photonView.RPC ("RPC_HitEffectShow", PhotonTargets.All, pc.transform.position, HitPoolType.HIT_EFFECT_01, fromPC.PlayerID);
						RefSkillInfo skillInfo = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(1007);
						if (skillInfo == null) {
							_damage = 1;
						} else {
							// Damage is skillValue plus the ceiling of skillValueRate times the
							// caster's max AP; for example 10 + ceil(0.15 × 100) = 25. fromPC must
							// be set before players stay in the zone.
							_damage = skillInfo.skillValue + Mathf.CeilToInt (skillInfo.skillValueRate * fromPC.ppData.playerMaxAp);
						}
						pc.OnDamage (_damage, fromPC.PlayerID, null, fromPC.transform);
					}
				} else {
					// The first stay frame only registers the player, so the first damage comes
					// after a full interval.
					continueHitTimesCounterDic.Add (pc.PlayerID, 0);
					continueHitCounterDic.Add (pc.PlayerID, Time.deltaTime);
				}
			}
		}
	}

	/// <summary>
	/// Raises the trigger exit event.
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerExit (Collider other) {
		if (other.gameObject != null && other.tag == "Player") {
			PlayerCtrl pc = other.GetComponent<PlayerCtrl> ();
			if (pc == null) {
				return;
			}
			pc.PlayerChangeAreaForFireSmoke (AreaNumber, false);
		}
	}

	private void OnDisable () {
		//效果消失，清空所有玩家由该烟雾造成的[areaNumber]记录
		if (RoomDataGuiShow.instance != null) {
			// Players still inside when the zone is disabled get their area record removed here,
			// so they are not left marked as inside.
			List<PlayerCtrl> pcs = RoomDataGuiShow.instance.GetTeamPlayerCtrl (-1);
			if (pcs.Count > 0) {
				for (int i = 0; i < pcs.Count; i++) {
					PlayerCtrl pc = pcs [i];
					if (pc != null) {
						if (pc.fireSmokeAreaNumArray.ContainsKey (AreaNumber)) {
							pc.PlayerChangeAreaForFireSmoke (AreaNumber, false);
						}
					}
				}
			}
		}
	}
}
