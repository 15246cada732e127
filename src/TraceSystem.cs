/*
 * Drives a networked homing projectile. The shooting client calls SkillStart, which computes
 * damage and sends it, with side, hit count and shooter id, to every client through
 * RPC_SetPublicValue; the object then moves forward each physics step. BeginFollowPlayer sets a
 * target and, a frame later, turns on following on all clients, which both steers the projectile
 * and arms OnTriggerEnter. The victim's own client judges a hit, reflects it or applies damage,
 * and then asks all clients to run RPC_Destroy, where only the owner removes the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TraceSystem : Photon.PunBehaviour,IPunObservable//重生 与被打死都会销毁
{
    #region 成员变量 初始化
    public TraceComponent traceCom;
    private Vector3 _speed = Vector3.zero;
    private bool needFollow = false;
    private bool needFly = false;

    private RefSkillInfo _refSkillInfo;

    private PlayerCtrl fromPC;
    private PlayerCtrl targetPC;
    private Quaternion targetQ;
    private TraceType traceType;
    private int _damage = 10;

    private List<SkillEffect> skillEffectList = new List<SkillEffect>();

    private int skillSideID = -1;    //发出技能红蓝方

    /// <summary>
    /// Set by RPC_SetPublicValue and cleared on the first accepted hit, so one projectile cannot
    /// damage twice.
    /// </summary>
    private bool isLiving = false;

    private int frameCounter = 0;

    private int HitTimes = 0;

    private HitPoolType hitType = HitPoolType.HIT_EFFECT_01;
    #endregion
    #region 系统函数 start update
    void Start()
    {
    }

    void Update()
    {
        if (traceType == TraceType.TargetTrace)
        {
            if (needFollow && targetPC != null && targetPC.Health > 0)//是否需要开启跟踪
            {
                frameCounter++;
                // The counter resets once it reaches 3, so steering runs on every third frame.
                // Each step turns roughly 20% of the remaining angle toward the target, so a
                // 30-degree gap closes to about 24 degrees.
                if (frameCounter > 2)
                {
                    frameCounter = 0;
                    Vector3 targetDir = targetPC.transform.position - transform.position;
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetDir), 0.2f);//插值旋转
                }
            }
        }
        else if (traceType == TraceType.BounceTrace)//开启后立刻行动
        {

        }

    }

    void FixedUpdate()
    {
        if (needFly)
        {
            // Speed is a local-space Z offset per fixed step, so the projectile moves along its
            // current facing and picks up the rotation made in Update.
            transform.Translate(_speed, Space.Self);//自身移动
        }
    }

    public void SkillStart(PlayerCtrl pc, float speed_z, RefSkillInfo _skillInfo, int sideID, TraceType tType, int hittimes = 1)    //技能开始
    {
        if (tType == TraceType.TargetTrace && traceCom == null)
        {
            DebugGame.LogError("追踪组件未拖拽请检查！");
            return;
        }
        HitTimes = hittimes;
        skillSideID = sideID;

        _refSkillInfo = _skillInfo;
        // Example: skillValue 20, playerMaxAp 55 and skillValueRate 0.3 give 20 + ceil(16.5) = 37.
        int dam = _skillInfo.skillValue + Mathf.CeilToInt(pc.ppData.playerMaxAp * _skillInfo.skillValueRate);    //技能的伤害值+(技能的伤害增加值*玩家的攻击)

        // Sent to all clients so that every copy, this one included, holds the same skill id,
        // side, damage, hit count and shooter. Each client then resolves the shooter from the id.
        photonView.RPC("RPC_SetPublicValue", PhotonTargets.All, new object[]{_refSkillInfo.skillId, sideID, dam, HitTimes, pc.PlayerID});
        needFly = true;
        _speed = new Vector3(0, 0, speed_z);
        traceType = tType;//设置追踪类型
        if (traceType == TraceType.TargetTrace)
        {
            traceCom.BeginTrace(this, fromPC);
        }
    }



    public void AutoDestroy(float autoTime)     //自动销毁计时器
    {
        // Schedules delayDestroy. An accepted hit cancels it through StopAllCoroutines.
        StartCoroutine(delayDestroy(autoTime));
    }

    public void BeginFollowPlayer(PlayerCtrl pc)//追踪开始
    {
        targetPC = pc;
        StartCoroutine(delayFollow());
    }
    #endregion
    #region 异步函数 协成
    IEnumerator delayFollow()
    {
        // Waiting to the end of the frame holds back following, and with it collision checks,
        // until the frame in which the target was set has finished.
        yield return new WaitForEndOfFrame();
        photonView.RPC("RPC_SetNeedFollow", PhotonTargets.All, new object[]{true});//photon节点测试打开
    }

    IEnumerator delayDestroy(float t)
    {
        yield return new WaitForSeconds(t);//延迟时间
        photonView.RPC("RPC_DestroyAndCreateHitEffect", PhotonTargets.All, new object[]{hitType});
        if (photonView.isMine)//只有源对象销毁
        {
            PhotonNetwork.Destroy(photonView);
        }
    }
    #endregion
    #region 网络相关
    [PunRPC]
    private void RPC_DestroyAndCreateHitEffect(HitPoolType _hitType)
    {
        // Only SKILL_ID_4001 spawns an effect when the projectile expires. Other hit types leave
        // nothing behind.
        switch (_hitType)
        {
            case HitPoolType.SKILL_ID_4001:     //轮风走
                CreateOneHitEffect(transform.position, HitPoolType.SKILL_ID_4001, null);
                break;
        }
    }

    /// <summary>
    /// Nothing is streamed here, so all shared state travels through the RPCs in this class.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
    }

    [PunRPC]
    private void RPC_SetNeedFollow(bool b)
    {
        needFollow = b;
    }

    [PunRPC]
    public void RPC_SetPublicValue(int _skillId, int sideID, int damage, int hittimes, int playerId)//设置公共参数
    {
        // Skill 4001 has its own expiry effect. Every other skill id maps to HIT_EFFECT_01, which
        // RPC_DestroyAndCreateHitEffect does not spawn.
        switch (_skillId)
        {
            case 4001:
                hitType = HitPoolType.SKILL_ID_4001;
                break;
            default:
                hitType = HitPoolType.HIT_EFFECT_01;
                break;
        }
        isLiving = true;
        skillSideID = sideID;

        // The shooter is looked up by id on each client, so the skill effect list and damage
        // source refer to that client's copy of the player.
        fromPC = RoomDataGuiShow.instance.GetPlayerCtrl(playerId);

        skillEffectList = fromPC.GetSelfSkillEffectList(_skillId);

        _damage = damage;

        HitTimes = hittimes;
    }

    [PunRPC]
    void RPC_Destroy(int shoterid)//技能销毁
    {
        // Every client receives this call, but only the client that owns the shooter's view and
        // matches the shooter id removes the object, so the network destroy happens once.
        if (fromPC != null && fromPC.photonView.isMine && shoterid == fromPC.PlayerID)
        {
            PhotonNetwork.Destroy(photonView);
        }
    }
    #endregion

    #region 公共函数
    /// <summary>
    /// 创建一个特效生成
    /// </summary>
    private void CreateOneHitEffect(Vector3 pos, HitPoolType _hpType, PlayerCtrl pc = null)
    {
        GameObject hitEffectGO = WeaponPool.instance.GetHitGO(_hpType);
        float EffectScale = 1;
        switch (_hpType)
        {

            case HitPoolType.SKILL_ID_4001:     //轮风走
                EffectScale = 7;
                break;
        }
        // The scale is always set here because pooled hit objects come back from recycling with
        // zero scale.
        hitEffectGO.transform.localScale = Vector3.one * EffectScale;
        if (pc != null)
        {
            hitEffectGO.transform.SetParent(pc.transform);
            // When a player is given, the effect is attached to that player and placed at the
            // player's x and z and at the height of bulletShotPoint_T.
            pos = new Vector3(pc.transform.position.x, pc.bulletShotPoint_T.position.y, pc.transform.position.z);
        }
        hitEffectGO.transform.position = pos;
        if (hitEffectGO.GetComponent<HitPoolTick>() != null)
        {
            hitEffectGO.GetComponent<HitPoolTick>().DestorySelf(1.0f);
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查");
        }
    }
    #endregion
    #region 碰撞检测
    void OnTriggerEnter(Collider other)
    {
        if (!needFollow) return;//是否开启碰撞检测 追踪状态中没有开启 没办法 因为弹道是持续碰撞的 得保证打的是同一个
        if (other.gameObject != null && other.tag == "Player")
        {
            PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
            if (pc != null)
            {
                if (traceType == TraceType.TargetTrace)//打中了敌人 追踪特效 TargetTrace：追踪
                {
                    // The hit is judged only on the victim's own client, and only for the other
                    // side and for a projectile not already used up.
                    if (skillSideID != pc.SideID && pc.photonView.isMine && isLiving)
                    {
                        isLiving = false;
                        // Cancels the pending delayDestroy and delayFollow so that the projectile
                        // does not also expire after its hit.
                        StopAllCoroutines();
                        bool isReflect = false;
                        if (pc.IsReflect)//允许反射的情况下发射
                        {
                            isReflect = true;
                            if (fromPC != null)
                            {
                                // On reflect, the projectile is removed, the victim's
                                // Skill_12_TraceSkill is called with true, and no damage is dealt.
                                photonView.RPC("RPC_Destroy", PhotonTargets.All, new object[]{fromPC.PlayerID});
                                pc.Skill_12_TraceSkill(true);
                                return;//反射不会受到伤害
                            }
                        }
                        if (!isReflect)//反射 还是 没反射
                        {
                            // Damage, the hit effect on every client and the network destroy are
                            // all sent from the victim's client.
                            pc.OnDamage(_damage, fromPC.PlayerID, skillEffectList, fromPC ? fromPC.transform : null);
                            pc.photonView.RPC("RPC_HitEffectShow", PhotonTargets.All, new object[]{transform.position, hitType, fromPC.PlayerID});
                            photonView.RPC("RPC_Destroy", PhotonTargets.All, new object[]{fromPC.PlayerID});
                        }
                    }
                }
                else if (traceType == TraceType.BounceTrace)
                {

                }
            }
        }
    }
    #endregion


}
