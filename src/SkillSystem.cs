/*
 * Drives one pooled skill object in a networked match. A Start* method sets damage, side, speed
 * and hit pool type, and hands the object to its PoolTick for a timed return. FixedUpdate then
 * moves it by a small flight state machine: trace a target, fly out and return to the caster, or
 * wait for a reflected heading. The trigger callbacks decide hits only where the touched player's
 * photonView is mine, apply damage there, and broadcast destruction, bounce or reflection through
 * Photon RPCs. OnDisable resets per-use state when the pool disables the object, so each reuse
 * needs a fresh Start* call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 技能分类目前有以下几种： 
///  1，子弹型技能[格斗子弹]；
///  2，延迟子弹型技能[爆炸性格斗子弹]；
///  3，连续性子弹型技能[穿袋式技能]；
///  4，点击生成圆形范围困住对象[将目标空间困在一个圆形范围]，高侵扰；
///  5，触击范围型技能[烈火重拳]；
///  6，地雷/炸弹型技能[简易诱导技能]；
///  7，连续打击型技能[大范围无差别连续性技能]；
///  8，吸MP技能[从对象身上吸取一定量的MP， 如具体到数值，表现等后面给具体效果实现]；
///  9，瘟疫/传染型技能[碰触到目标后传染给附近（无差别）对象];
/// ***************技能调用名称解释*********************
///  10 弹跳型技能 带有找目标功能的点射技能，击中目标后继续找附近的目标（无差别）
///  11 点射跟踪型技能（***大范围目标，点触型技能[与10不同的是有找目标最先得到的范围距离无限制，有子弹命中条件]）
///  12 扩散类技能 散射技能[给一个前端锥形范围]
///  13 减速技能
/// </summary>
public class SkillSystem : MonoBehaviour 
{
    #region 常规参数
    /// <summary>
    /// Chooses which branch of OnTriggerEnter and OnTriggerStay handles a contact. Each Start*
    /// method sets it, and delayChangeSkillDamageTypeAction switches it to Skill_Once.
    /// </summary>
    [HideInInspector]
    public SkillDamageType selfDamageType;
    /// <summary>
    /// The caster. Its PlayerID is passed as the damage source and its photonView sends the
    /// destroy, bounce and reflect RPCs. CreateOneHitEffect copies it onto the blast objects it
    /// spawns.
    /// </summary>
    [HideInInspector]
    public PlayerCtrl fromPC;
    /// <summary>
    /// The caster's side. The bullet, once, bounce and area branches ignore players whose SideID
    /// equals it.
    /// </summary>
    int _skillSideID = 0;
    /// <summary>
    /// Damage per hit. The area branch and the SKILL_ID_4007 once branch overwrite it from table
    /// data before they apply it.
    /// </summary>
    int _damage = 1;
    /// <summary>
    /// When false, FixedUpdate never translates the object, so area skills stay where they were
    /// placed.
    /// </summary>
    bool needFly = false;
    /// <summary>
    /// Per-physics-step move in local space. Only z is set, so the object moves along its own
    /// forward axis. GotoTarget also subtracts z from the remaining outward distance each step.
    /// </summary>
    Vector3 _speed = Vector3.zero;
    private List<SkillEffect> skillEffectList = new List<SkillEffect>();
    /// <summary>
    /// Sent with skillID in the destroy and bounce RPCs.
    /// </summary>
    [HideInInspector]
    public long tempID;
    /// <summary>
    /// Hits left. Each damaging contact lowers it, and DestroyBulletByRPC returns the object to the
    /// pool only at zero or below. StartMove and Start_CircleSkill reset it to 1, so the first hit
    /// reaches 0.
    /// </summary>
    [HideInInspector]
    public int hitTimes = 1;

    /// <summary>
    /// Pool key for the hit effects this object spawns. It also selects the on-destroy and delayed
    /// second actions.
    /// </summary>
    HitPoolType hitType;
    /// <summary>
    /// Keyed by PlayerID, this holds the seconds gathered since that player's last area tick. The
    /// remainder carries over between ticks.
    /// </summary>
    Dictionary<int, float> continueHitCounterDic = new Dictionary<int, float>(); //关于技能范围内持续性的攻击判定

    /// <summary>
    /// Per-player count of area ticks. Tick 1 carries skillEffectList and later ticks deal damage
    /// only.
    /// </summary>
    Dictionary<int, int> continueHitTimesCounterDic = new Dictionary<int, int>(); //关于范围性连续攻击的时候统计次数；
    #region 与RPC相关
    /// <summary>
    /// State read by FixedUpdate. OnDisable resets it to Normal.
    /// </summary>
    FlyState flyState = FlyState.Normal;
    /// <summary>
    /// Outward point steered to in GotoTarget. A SKILL_ID_2003 wall hit rewrites it with a
    /// reflected point.
    /// </summary>
    Vector3 flyTargetPos = Vector3.zero;
    /// <summary>
    /// Set by DoReflect. It stops translation until FixedUpdate finds a nonzero reflectDirV3.
    /// </summary>
    bool waittingNextStep = false;
    /// <summary>
    /// Set when a bounce target is processed and cleared by DoBounce. In between, further bounce
    /// contacts are ignored.
    /// </summary>
    bool lockSkill = false;
    #endregion
    #endregion

    #region 反伤相关
    /// <summary>
    /// Heading supplied by DoReflect. Zero means none is pending.
    /// </summary>
    Vector3 reflectDirV3 = Vector3.zero;
    int reflectID = -1;  //记录下来，0.5秒内不会触发多次反伤
    #endregion

    #region 圆形范围控制技能相关
    /// <summary>
    /// Remaining outward distance for the fly-out-and-return skill. It starts at the table
    /// skillRange and also sets the length of the reflected path after a wall hit.
    /// </summary>
    float circleRoundDistance = 0f;
    #endregion

    #region 追踪相关;
    /// <summary>
    /// -1 means no target yet. The bounce branch adopts the first enemy it touches while this is
    /// negative.
    /// </summary>
    [HideInInspector]
    public int tracePlayerID = -1; //弹跳相关，需要先获取目标ID；
    /// <summary>
    /// DoBounce stores nextid here even when it is negative.
    /// </summary>
    [HideInInspector]
    public int lastTracePlayerID = -1; //弹跳相关，需要记录上一次已击中过的对象ID怕弄混了；
    /// <summary>
    /// FixedUpdate turns toward this each step in TraceTarget state. If it is null there, a
    /// Skill_Trace object is returned to the pool at once.
    /// </summary>
    [HideInInspector]
    public Transform tracePlayer_T; //同样获取的目标Trans;
    #endregion

    #region 星icon技能伤害的间隔时间 星icon1，3技能
    /// <summary>
    /// Seconds between area ticks for each player. Start_CircleSkill sets it, with a default of 1.
    /// </summary>
    float continueIntervalTime = 1f;
    #endregion
    #region 星icon单体技能用于判断是否被击中相关
    /// <summary>
    /// Radius of the SphereCollider, captured by StartMove for Skill_Bullet only. Scaled by
    /// localScale.x, it is the sphere-cast radius for SKILL_ID_2003 wall reflection. Other setups
    /// keep the previous value, which is 0.1 on a fresh instance.
    /// </summary>
    float spColliderRadius = 0.1f;
    #endregion
    /// <summary>
    /// A Commond skill constant that picks the reflect handling, wall handling and special area
    /// behaviour. None of the Start* methods assign it.
    /// </summary>
    [HideInInspector]
    public int skillID = 1;
    /// <summary>
    /// IDs of players already damaged by this object. Skill_Once skips repeats for SKILL_ID_6001
    /// and SKILL_ID_4007. OnDisable clears it.
    /// </summary>
    List<int> hitIdList = new List<int>();

    void Start()
    {
    }

    /// <summary>
    /// Runs at the fixed physics rate, so _speed is a distance per physics step. Steering by
    /// flyState happens before the move, so each step translates along the newly set facing.
    /// </summary>
    void FixedUpdate()
    {
        if (flyState != FlyState.Normal)
        {
            if (flyState == FlyState.TraceTarget)
            {
                if (tracePlayer_T != null)
                {
                    transform.LookAt(tracePlayer_T);
                }
                else
                {
                    if (selfDamageType == SkillDamageType.Skill_Trace)
                    {
                        GetComponent<PoolTick>().DestorySelf(0f);
                        DebugGame.LogWarning("追踪技能对象为空ID，已销毁！", DebugColor.Null);
                    }
                }
            }
            else if (flyState == FlyState.GotoTarget)
            {
                // Travel is counted by subtracting each step, not by measuring position. Example:
                // range 6 and speed 0.5 reach 0 after 12 steps (0.5 after 11 is not below 0.1),
                // and the object turns back.
                circleRoundDistance -= _speed.z;   //计算当前距离
                if (circleRoundDistance < 0.1f) //如果已经到达了目标位置了
                {
                    flyState = FlyState.ReturnToPC;
                    // After this, ReturnToPC re-aims at the caster every step, so the object
                    // follows a moving caster.
                    transform.LookAt(fromPC.transform);
                }
                else
                {
                    transform.LookAt(flyTargetPos);
                }
            }
            else if (flyState == FlyState.ReturnToPC) //这里已经到达了，
            {
                // Within 0.3 units of the caster the return ends and the object goes straight back
                // to the pool.
                if (Vector3.Distance(transform.position, fromPC.transform.position) < 0.3f)
                {
                    flyState = FlyState.Normal;
                    GetComponent<PoolTick>().DestorySelf(0f);
                }
                else
                {
                    transform.LookAt(fromPC.transform);
                }
            }
        }

        if (needFly)
        {
            if (!waittingNextStep)
            {
                // Space.Self makes the z-only step follow the current facing set by LookAt.
                transform.Translate(_speed, Space.Self);
            }
            else
            {
                //这里等待下一步动作。
                if (reflectDirV3 != Vector3.zero)
                {
                    waittingNextStep = false;
                    //此时获得新的朝向，重新set rotation；
                    transform.rotation = Quaternion.LookRotation(reflectDirV3);
                    reflectDirV3 = Vector3.zero;
                }
            }
        }
    }

    #region SetEffect
    public void SetEffect(List<SkillEffect> _se)
    {
        // Stores the list reference. Hits pass it to OnDamage, except area ticks after the first,
        // which pass null.
        skillEffectList = _se;
    }
    #endregion

    #region 传参方法
    public void StartMove(float speed, float stayTime, int sideID, int damage, HitPoolType hType, bool needfly = true, SkillDamageType skdType = SkillDamageType.Skill_Bullet)
    {
        // Sets up a flying projectile. PoolTick returns the object after stayTime, and the hit
        // types listed below also get SkillActionOnDestroy, so their after-effect spawns whenever
        // the pool takes the object back.
        selfDamageType = skdType;

        hitType = hType;
        needFly = needfly;
        _speed = new Vector3(0, 0, speed);
        _skillSideID = sideID;
        _damage = damage;
        hitTimes = 1;
        // The radius is captured here because the wall sphere cast later needs it.
        if (skdType == SkillDamageType.Skill_Bullet)
        {
            SphereCollider spCollider = GetComponent<SphereCollider>();
            if (spCollider != null)
            {
                spColliderRadius = spCollider.radius;
            }
            else
            {
                DebugGame.LogError("子弹型技能未使用圆形碰撞体!");
            }
        }

        // tracePlayerID must be set before this call. A value of 0 leaves the state at Normal, so
        // the object flies straight instead of steering.
        if (skdType == SkillDamageType.Skill_Trace) //如果是追踪型技能；
        {
            if (tracePlayerID == 0) //上一次使用时没有获取到目标对象ID
            {
                flyState = FlyState.Normal;
                needfly = true;
            }
            else
            {
                flyState = FlyState.TraceTarget;
            }
        }

        PoolTick p_tick = GetComponent<PoolTick>();    
        if (p_tick != null)
        {
            p_tick.SetSelfBS(this);
            p_tick.DestorySelf(stayTime);  

            // These hit types spawn an effect when returned to the pool. SkillActionOnDestroy also
            // handles SKILL_ID_1003, which Start_CircleSkill registers.
            switch (hitType)
            {
                case HitPoolType.SKILL_ID_4004:
                case HitPoolType.SKILL_ID_3002:    //改为死亡调用的Skill类型；控制飞行范围 瘟疫技能改为可控范围
                case HitPoolType.SKILL_ID_4003_1:
                case HitPoolType.SKILL_ID_2001:
                case HitPoolType.SKILL_ID_1001:
                case HitPoolType.SKILL_ID_1002:
                case HitPoolType.SKILL_ID_4008:
                    p_tick.SetDelegate(SkillActionOnDestroy);
                    break;
            }
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查!");
        }
    }
    //连续性范围技能星icon技能3需求：一个球体头顶生成一个类似于猪头的buff表现，间隔一定时间对间隔中的对象造成伤害；
    public void Start_CircleSkill(float s, float stayTime, int sideID, int damage, HitPoolType hType,
        SkillDamageType sdType, float intervalTime = 1f)
    {
        // Sets up a stationary area or blast with no movement. intervalTime sets how often
        // OnTriggerStay ticks damage on each player inside it.
        hitTimes = 1;
        selfDamageType = sdType;
        hitType = hType;
        needFly = false;
        _skillSideID = sideID;
        _damage = damage;
        continueIntervalTime = intervalTime;
        PoolTick p_tick = GetComponent<PoolTick>();
        if (p_tick != null)
        {
            p_tick.SetSelfBS(this);
            p_tick.DestorySelf(stayTime);

            switch (hitType)
            {
                case HitPoolType.SKILL_ID_1003:
                    p_tick.SetDelegate(SkillActionOnDestroy);
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Blasts spawned by CreateOneHitEffect use HIT_EFFECT_01 and are returned through
            // HitPoolTick instead, so a missing PoolTick is expected for them.
            if (hType != HitPoolType.HIT_EFFECT_01)
            {
                DebugGame.LogError("未使用对象池对象请检查");
            }    
        }
    }

    public void DelayActiveSkill(float time)
    {
        // Needs a SphereCollider and, when the delay ends, a set fromPC.
        GetComponent<SphereCollider>().enabled = false;
        StartCoroutine(delayActiveSkill(time));
    }

    IEnumerator delayActiveSkill(float time)
    {
        yield return new WaitForSeconds(time);
        // Reparenting under the caster's effectStay_T makes the object follow the caster once it
        // becomes active.
        transform.SetParent(fromPC.effectStay_T);
        GetComponent<SphereCollider>().enabled = true;
    }

    public void Start_CircleRoundSkill(float speed, int sideID, int damage, HitPoolType hType,
        SkillDamageType sdType, Vector3 targetPos)
    {
        // Fly-out-and-return setup. GotoTarget steers to targetPos until circleRoundDistance is
        // used up, then ReturnToPC brings the object back.
        selfDamageType = sdType;
        hitType = hType;
        needFly = true;
        _speed = new Vector3(0, 0, speed);
        flyTargetPos = targetPos;
        // The outward distance always comes from the SKILL_ID_2003 table row, whatever hType or
        // targetPos is, so a near target is overshot up to that range.
        RefSkillInfo rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(Commond.SKILL_ID_2003);
        circleRoundDistance = rsi.skillRange;  //记录起飞距离，到时返回
        transform.LookAt(targetPos);
        _skillSideID = sideID;
        _damage = damage;
        flyState = FlyState.GotoTarget;
        if (GetComponent<PoolTick>() != null)
        {
            GetComponent<PoolTick>().SetSelfBS(this);
            // A 60-second return acts as a fallback in case the object never gets back within 0.3
            // units of the caster.
            GetComponent<PoolTick>().DestorySelf(60f); //自动回收
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查");
        }
    }

    //反弹需求
    public void DoReflect(Vector3 newPos, Vector3 newDir)
    {
        // Moves the object at once and pauses translation. FixedUpdate applies newDir on its next
        // step. If newDir is zero, the object stays paused.
        transform.position = newPos;
        reflectDirV3 = newDir;
        waittingNextStep = true;
        StartCoroutine(resetReflectID());
    }

    //反弹的计数清理；
    IEnumerator resetReflectID()
    {
        yield return new WaitForSeconds(0.5f);
        reflectID = -1;
    }
    #endregion

    #region 弹跳技能执行
    public void DoBounce(int lastHitID, int nextid)
    {
        #region 上一个目标处理
        // Damage is applied only where the previous target's photonView is mine, so only its
        // owning client applies this hit.
        PlayerCtrl pc = RoomDataGuiShow.instance.GetPlayerCtrl(lastHitID);
        if (pc != null && pc.photonView.isMine)
        {
            pc.OnDamage(_damage, fromPC.PlayerID, skillEffectList, fromPC.transform); //上一个目标给予伤害；
        }
        #endregion
        lastTracePlayerID = nextid;
        // A negative nextid ends the chain. lockSkill stays set, so this object processes no
        // further bounce contacts.
        if (nextid < 0)
        {
            return;
        }
        tracePlayerID = nextid;
        flyState = FlyState.TraceTarget;
        tracePlayer_T = RoomDataGuiShow.instance.GetPlayerTransform(nextid);
        // An unknown target ID returns the object to the pool at once.
        if (tracePlayer_T == null)
        {
            DebugGame.LogError("不存在玩家ID，请检查！");
            GetComponent<PoolTick>().DestorySelf(0f);
        }
        // Unlocks so that the new target's trigger contact can start the next bounce.
        lockSkill = false;
    }
    #endregion

    #region 是否击中对象
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != null)
        {
            if (other.tag == "Player")
            {
                PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
                if (pc != null)
                {
                    // Only the client that owns the touched player decides damage, reflection and
                    // bounces. Other clients only keep their bullet count below.
                    if (pc.photonView.isMine)
                    {
                        // For these skills, a reflecting target fires a new shot from itself
                        // toward the caster and the incoming object is destroyed, with no damage.
                        // The return below runs for any reflecting player, including the caster's
                        // own side.
                        switch (skillID)
                        {
                            case Commond.SKILL_ID_4003:
                            case Commond.SKILL_ID_4004:
                            case Commond.SKILL_ID_4008:
                            case Commond.SKILL_ID_1001:
                            case Commond.SKILL_ID_1002:
                            case Commond.SKILL_ID_2001:
                            case Commond.SKILL_ID_2003:
                            case Commond.SKILL_ID_3001:
                            case Commond.SKILL_ID_3002:
                            case Commond.SKILL_ID_6004:
                                //做反弹操作，不可叠加，单体指向性技能；
                                if (pc.IsReflect)
                                {//击中玩家方向对象时开始反弹
                                    if (fromPC != null && pc != null && pc.SideID != fromPC.SideID)
                                    {
                                        RefSkillInfo rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(skillID);
                                        // Direction from the target to the caster. Its Euler
                                        // angles become the new shot's heading.
                                        Vector3 newDir = fromPC.transform.position - pc.transform.position;
                                        Vector3 newEulA = Quaternion.LookRotation(newDir).eulerAngles;
                                        if (rsi != null)
                                        {
                                            switch (skillID)
                                            {
                                                case Commond.SKILL_ID_4003:
                                                case Commond.SKILL_ID_4004:
                                                case Commond.SKILL_ID_4008:
                                                case Commond.SKILL_ID_1001:
                                                case Commond.SKILL_ID_2001:
                                                case Commond.SKILL_ID_3001:
                                                case Commond.SKILL_ID_3002:
                                                case Commond.SKILL_ID_6004:
                                                    pc.photonView.RPC("RPC_Shot", PhotonTargets.All, pc.GetBulletID(), pc.transform.position, newEulA, skillID, true);
                                                    break;
                                                case Commond.SKILL_ID_1002:
                                                    pc.photonView.RPC("RPC_Skill14_Shot", PhotonTargets.All, pc.GetBulletID(), pc.transform.position, 10, 0.5f, (int)newEulA.y, 25, skillID, true);
                                                    break;
                                                case Commond.SKILL_ID_2003:  //star 15_1
                                                    // The new target lies range units from the target,
                                                    // toward the caster. Example: caster 10 units away
                                                    // and range 6 give a normValue of 0.6, so the point
                                                    // is 6 units along that line.
                                                    Vector3 resultPos = fromPC.transform.position - pc.transform.position;   //计算距离
                                                    float tDistance = Vector3.Distance(fromPC.transform.position, pc.transform.position);  //获得世界空间距离
                                                    float range = rsi.skillRange;
                                                    float normValue = range / tDistance;
                                                    Vector3 newTargetPos = pc.transform.position + resultPos * normValue;
                                                    pc.photonView.RPC("RPC_Skill15_Shot", PhotonTargets.All, pc.GetBulletID(), pc.transform.position, newTargetPos, skillID, true);
                                                    break;

                                            }
                                            // The original is removed only when the table row
                                            // exists. Without it no new shot is fired and the
                                            // object survives.
                                            if (GetComponent<PoolTick>() != null)
                                            {
                                                fromPC.photonView.RPC("RPC_DestroyBullet2", PhotonTargets.All, skillID, tempID);
                                            }
                                        }
                                    }
                                    return;
                                }
                                break;
                        }
                        // Normal hit handling for players that do not reflect, or for skills that
                        // cannot be reflected.
                        switch (selfDamageType)
                        {
                            case SkillDamageType.Skill_Bullet:
                                if (pc.SideID != _skillSideID)
                                {
                                    #region Skill3 Hit
                                    // The count drops before the RPC so the sent value includes
                                    // this hit. Without a caster, the local DestroyBulletByRPC
                                    // spawns the effect and pools the object when the count
                                    // reaches zero.
                                    hitTimes--;
                                    if (fromPC != null)
                                    {
                                        pc.OnDamage(_damage, fromPC.PlayerID, skillEffectList, fromPC.transform);
                                        fromPC.photonView.RPC("RPC_DestroyBullet", PhotonTargets.All, skillID, tempID, hitTimes);
                                    }
                                    else
                                    {
                                        DestroyBulletByRPC();
                                    }
                                    #endregion
                                }
                                break;
                            case SkillDamageType.Skill_Once:
                                if (pc.SideID != _skillSideID)
                                {
                                    // Every enemy hit is recorded, but only SKILL_ID_6001 refuses
                                    // a second hit on the same player. Other once-skills damage on
                                    // each new contact.
                                    if (skillID == Commond.SKILL_ID_6001 && hitIdList.Contains(pc.PlayerID))
                                    {
                                        break;
                                    }
                                    hitIdList.Add(pc.PlayerID);
                                    pc.OnDamage(_damage, fromPC.PlayerID, skillEffectList, fromPC.transform);
                                    // Sent from the target's view so every client shows the effect
                                    // at the target.
                                    pc.photonView.RPC("RPC_HitEffectShow", PhotonTargets.All, pc.transform.position, hitType, fromPC.PlayerID);
                                }
                                break;
                            case SkillDamageType.Skill_Bounce:
                                // The first enemy touched becomes the target. After that, only
                                // that player's contact starts bounce processing.
                                if (pc.SideID != _skillSideID && tracePlayerID < 0)
                                {
                                    tracePlayerID = pc.PlayerID;
                                }
                                if (pc.SideID != _skillSideID && !lockSkill && tracePlayerID == pc.PlayerID)
                                {
                                    lockSkill = true;
                                    hitTimes--;
                                    #region 查询寻找另一个故障点;
                                    // Looks for the next target near the player just hit.
                                    RaycastHit[] hits;
                                    float searchRadius = 4f;
                                    Vector3 hitPos = pc.transform.position;
                                    Debug.DrawLine(hitPos + new Vector3(-searchRadius, 0, 0), hitPos + new Vector3(searchRadius, 0, 0), Color.red, 2f);
                                    Debug.DrawLine(hitPos + new Vector3(0, 0, -searchRadius), hitPos + new Vector3(0, 0, searchRadius), Color.red, 2f);
                                    // A sphere of radius 4 swept down 5 units from 5 above the hit
                                    // point covers Player-layer bodies around the target at about
                                    // its height.
                                    hits = Physics.SphereCastAll(hitPos + new Vector3(0, 5, 0), searchRadius, Vector3.down, 5f, 1 << LayerMask.NameToLayer("Player"));
                                    // Starting best distance. The loop keeps the nearest living
                                    // enemy other than the player just hit. Example: candidates at
                                    // 2.5 and 3.1 pick the one at 2.5.
                                    float criticalValue = 100f;
                                    PlayerCtrl targetLastPC = null;
                                    if (hits.Length > 0)
                                    {
                                        for (int i = 0; i < hits.Length; i++)
                                        {
                                            PlayerCtrl pc1 = hits[i].transform.GetComponent<PlayerCtrl>();
                                            if (pc1.PlayerID != pc.PlayerID && pc1.SideID != _skillSideID && !pc1.HasDead)
                                            {
                                                float dist = Vector3.Distance(pc.transform.position, pc1.transform.position);
                                                if (dist < criticalValue)
                                                {
                                                    criticalValue = dist;
                                                    targetLastPC = pc1;
                                                }
                                            }
                                        }
                                    }
                                    if (targetLastPC == null)
                                    {
                                        DebugGame.Log("未能找到弹跳对象", DebugColor.Null);
                                        // With no candidate, -1 is passed as the next target and 0
                                        // as the hits left.
                                        fromPC.photonView.RPC("RPC_SkillBounce", PhotonTargets.All, skillID, tempID, pc.PlayerID, -1, 0);
                                    }
                                    else
                                    {
                                        // Otherwise the current count is passed.
                                        fromPC.photonView.RPC("RPC_SkillBounce", PhotonTargets.All, skillID, tempID, pc.PlayerID, targetLastPC.PlayerID, hitTimes);
                                    }
                                    #endregion
                                }
                                break;
                            case SkillDamageType.Skill_Trace:
                                // A trace only counts its chosen player, and this branch does not
                                // check sides.
                                if (pc.PlayerID == tracePlayerID)
                                {
                                    hitTimes--;
                                    if (fromPC != null)
                                    {
                                        pc.OnDamage(_damage, fromPC.PlayerID, skillEffectList, fromPC.transform);
                                        fromPC.photonView.RPC("RPC_DestroyBullet", PhotonTargets.All, skillID, tempID, hitTimes);
                                    }
                                    else
                                    {
                                        DestroyBulletByRPC();
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Clients that do not own the touched player only lower the bullet count.
                        // They destroy locally only when no caster is set.
                        switch (selfDamageType)
                        {
                            case SkillDamageType.Skill_Bullet:
                                if (pc.SideID != _skillSideID)
                                {
                                    #region Skill3 Hit
                                    hitTimes--;
                                    if (fromPC == null)
                                    {
                                        DestroyBulletByRPC();
                                    }
                                    #endregion
                                }
                                break;
                        }
                    }
                }
            }
            else
            {
                if (other.tag == "Weapon")
                {
                }
                else if (other.tag == "Wall" || other.tag == "BoundWall")
                {
                    switch (selfDamageType)
                    {
                        case SkillDamageType.Skill_Bullet:
                        case SkillDamageType.Skill_Bounce:
                        case SkillDamageType.Skill_Once:
                            // These skills end at walls: the caster is told to destroy, an impact
                            // effect spawns here, and the object returns to the pool.
                            if (skillID == Commond.SKILL_ID_1001 || skillID == Commond.SKILL_ID_1002 || skillID == Commond.SKILL_ID_2001
                                || skillID == Commond.SKILL_ID_3002 || skillID == Commond.SKILL_ID_4003 || skillID == Commond.SKILL_ID_4008 || skillID == Commond.SKILL_ID_6004)
                            {
                                if (fromPC != null)
                                {
                                    fromPC.DestroyBullet(skillID, tempID, 0);
                                }
                                CreateOneHitEffect(transform.position, hitType);
                                if (GetComponent<PoolTick>() != null)
                                {
                                    GetComponent<PoolTick>().DestorySelf(0f);
                                }
                                else
                                {
                                    DebugGame.LogError("未使用对象池对象请检查");
                                }

                            }
                            // SKILL_ID_2003 is not destroyed at walls. Instead, the outward point
                            // is rewritten so GotoTarget steers along the reflection for the
                            // distance still remaining.
                            if (skillID == Commond.SKILL_ID_2003)  //STAR 15
                            {
                                //仅在检测到发射方向上有墙面时才作反弹计算；
                                RaycastHit hit;
                                // The cast starts one unit behind along forward so the wall just
                                // entered lies ahead of it.
                                Vector3 castPos = transform.position - transform.forward;
                                Debug.DrawLine(castPos, castPos + new Vector3(0, 2, 0), Color.red, 2f);
                                // The cast uses the collider radius times the x scale, runs 5
                                // units forward and hits only the Wall layer.
                                if (Physics.SphereCast(castPos, spColliderRadius * transform.localScale.x, transform.forward, out hit, 5f, 1 << LayerMask.NameToLayer("Wall")))
                                {
                                    Vector3 reflectDirection = Vector3.Reflect(transform.forward, hit.normal);
                                    Debug.DrawLine(castPos, castPos + reflectDirection * 2f, Color.red, 2f);
                                    Debug.DrawLine(hit.point, hit.point + new Vector3(0, 2, 0), Color.blue, 2f);
                                    flyTargetPos = transform.position + reflectDirection.normalized * circleRoundDistance;
                                }
                            }
                            break;
                    }
                }
                else if (other.tag == "Reflect")
                {
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject != null)
        {
            if (other.tag == "Player")
            {
                PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
                // Continuous effects apply only on the client that owns the overlapping player.
                if (pc != null && pc.photonView.isMine)
                {
                    #region SkillType3 Stay
                    switch (selfDamageType)
                    {
                        case SkillDamageType.Skill_AreaContinueHit:
                            {
                                //***************star14 作为技能全部生命周期内给玩家做实时影响；
                                if (skillID == Commond.SKILL_ID_4007 && pc.SideID != _skillSideID)
                                {
                                    Vector3 dir = transform.position - pc.transform.position;
                                    if (dir != Vector3.zero)
                                    {
                                        pc.ConstraintMove(dir, 1f);
                                    }
                                }
                                //***************
                                if (pc.SideID != _skillSideID)
                                {
                                    // Time.deltaTime here is the fixed step, since trigger
                                    // callbacks run in the physics loop. The first overlapping
                                    // step registers the player, and later steps add time until a
                                    // tick is due.
                                    if (continueHitCounterDic.ContainsKey(pc.PlayerID))
                                    {
                                        continueHitCounterDic[pc.PlayerID] += Time.deltaTime;
                                        if (continueHitCounterDic[pc.PlayerID] >= continueIntervalTime)
                                        {
                                            // Subtracting the interval instead of zeroing keeps
                                            // the remainder. Example: interval 1 with 0.02 steps
                                            // gives a tick about every 50 steps.
                                            continueHitCounterDic[pc.PlayerID] -= continueIntervalTime;
                                            continueHitTimesCounterDic[pc.PlayerID]++;
                                            pc.photonView.RPC("RPC_HitEffectShow", PhotonTargets.All, pc.transform.position, hitType, fromPC.PlayerID);
                                            // Damage is recomputed each tick from the
                                            // SKILL_ID_1005 row, or the SKILL_ID_2008 row for that
                                            // hit type, as skillValue plus ceil(rate times caster
                                            // max AP). Example: 10 + ceil(0.15 × 47) = 10 + 8 =
                                            // 18. With no row the damage is 1.
                                            RefSkillInfo rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(Commond.SKILL_ID_1005);
                                            switch (hitType)
                                            {
                                                case HitPoolType.SKILL_ID_1005:
                                                    rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(Commond.SKILL_ID_1005);
                                                    break;
                                                case HitPoolType.SKILL_ID_2008:
                                                    rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(Commond.SKILL_ID_2008);
                                                    break;
                                            }
                                            if (rsi == null)
                                            {
                                                _damage = 1;
                                            }
                                            else
                                            {
                                                _damage = rsi.skillValue + Mathf.CeilToInt(rsi.skillValueRate * fromPC.ppData.playerMaxAp);
                                            }
                                            // Only the first tick passes skillEffectList, so the
                                            // debuffs land once and later ticks are plain damage.
                                            if (continueHitTimesCounterDic[pc.PlayerID] > 1)//要求初始生成后间隔内一次目标 持续性伤害第一次伤害 无debuff 可以增加参数控制伤害一次；
                                            {
                                                pc.OnDamage(_damage, fromPC.PlayerID, null, fromPC.transform);
                                            }
                                            else
                                            {
                                                pc.OnDamage(_damage, fromPC.PlayerID, skillEffectList, fromPC.transform);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        continueHitTimesCounterDic.Add(pc.PlayerID, 0);
                                        continueHitCounterDic.Add(pc.PlayerID, Time.deltaTime);
                                    }
                                }
                            }
                            break;
                        case SkillDamageType.Skill_Once://***星icon7 一次性伤害技能；
                            // SKILL_ID_4007 hits each player once per lifetime, with damage from
                            // its own row. With no row, the existing _damage is used.
                            if (skillID == Commond.SKILL_ID_4007)
                            {
                                if (hitIdList.Contains(pc.PlayerID))
                                {
                                    break;
                                }
                                hitIdList.Add(pc.PlayerID);
                                RefSkillInfo rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(Commond.SKILL_ID_4007);
                                if (rsi != null)
                                {
                                    _damage = rsi.skillValue + Mathf.CeilToInt(rsi.skillValueRate * fromPC.ppData.playerMaxAp);
                                }
                                pc.OnDamage(_damage, fromPC.PlayerID, skillEffectList, fromPC.transform);
                                pc.photonView.RPC("RPC_HitEffectShow", PhotonTargets.All, pc.transform.position, hitType, fromPC.PlayerID);
                            }
                            break;
                    }
                    #endregion
                }
            }
        }
    }
    #endregion

    #region 生成对应目标对象的afterhit特效
    void CreateOneHitEffect(Vector3 pos, HitPoolType hpType, PlayerCtrl pc = null)
    {
        // Takes a pooled effect for the hit type, then sizes, places and optionally parents it,
        // and schedules its HitPoolTick return after 1 second. For SKILL_ID_1001 and SKILL_ID_1003
        // the effect is itself a SkillSystem, started as a Skill_Once blast on the caster's side.
        GameObject hit = WeaponPool.instance.GetHitGO(hpType);
        RefSkillInfo rsi = null;
        int value = 0;
        float size = 1f;
        switch (hpType)
        {
            case HitPoolType.SKILL_ID_2001:
                // SKILL_ID_2001 effects are shown at double scale.
                size = 2f;
                break;
            case HitPoolType.SKILL_ID_1001:      //star 08 PPTXX 
                if (fromPC == null)
                {
                    // No caster to own the blast: the hit goes back to the pool unstarted.
                    hit.GetComponent<HitPoolTick>().DestorySelf(0f);
                    return;
                }
                size = 1f;
                hit.transform.localScale = Vector3.one * size;
                hit.transform.position = pos;
                // fromPC is copied before starting the blast because its damage paths read
                // fromPC.PlayerID.
                hit.GetComponent<SkillSystem>().fromPC = fromPC;
                rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(Commond.SKILL_ID_1001);
                if (rsi != null)
                {
                    value = rsi.skillValue + Mathf.CeilToInt(rsi.skillValueRate * fromPC.ppData.playerMaxAp);
                }
                // The blast's damage uses the table formula. If there is no row, it deals 0.
                hit.GetComponent<SkillSystem>().Start_CircleSkill(0.2f, 1f, fromPC.SideID,
                    value, HitPoolType.HIT_EFFECT_01, SkillDamageType.Skill_Once);

                break;
            case HitPoolType.SKILL_ID_1002:     //star 14
                size = 1f;
                break;
            case HitPoolType.SKILL_ID_3001_2:
                // Copies the projectile's heading so the effect faces the way it travelled.
                hit.transform.rotation = transform.rotation;
                break;
            case HitPoolType.SKILL_ID_4003_1:
                hit.transform.rotation = transform.rotation;
                break;
            case HitPoolType.SKILL_ID_1003:
                if (fromPC == null)
                {
                    DebugGame.LogError("SKILL_ID_1003 fromPC == null");
                    hit.GetComponent<HitPoolTick>().DestorySelf(0f);
                    return;
                }
                hit.transform.localScale = Vector3.one;
                hit.transform.position = pos;
                hit.GetComponent<SkillSystem>().fromPC = fromPC;
                rsi = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(Commond.SKILL_ID_1003);
                if (rsi != null)
                {
                    value = rsi.skillValue + Mathf.CeilToInt(rsi.skillValueRate * fromPC.ppData.playerMaxAp);
                }
                hit.GetComponent<SkillSystem>().Start_CircleSkill(0.2f, 1f, fromPC.SideID,
                    value, HitPoolType.HIT_EFFECT_01, SkillDamageType.Skill_Once);           
                break;
        }
        // The scale is applied to every type here. Cases that set it earlier leave size at a
        // matching value.
        hit.transform.localScale = Vector3.one * size;
        if (pc != null)
        {
            hit.transform.SetParent(pc.transform);     //***************************************要求跟随父对象；受父对象size变化影响；
            // Uses the player's ground x and z but the height of its shot point. Position is set
            // after parenting, in world space.
            pos = new Vector3(pc.transform.position.x, pc.bulletShotPoint_T.position.y, pc.transform.position.z);
        }
        hit.transform.position = pos;
        if (hit.GetComponent<HitPoolTick>() != null)
        {
            hit.GetComponent<HitPoolTick>().DestorySelf(1f);
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查");
        }
    }
    #endregion

    #region 销毁对象
    public void DestroyBulletByRPC()
    {
        // The impact effect spawns on every call, but the object returns to the pool only when no
        // hits are left.
        CreateOneHitEffect(transform.position, hitType);
        if (hitTimes <= 0)   //保证一次RPC只销毁同一X ID的对象
        {
            if (GetComponent<PoolTick>() != null)
            {
                GetComponent<PoolTick>().DestorySelf(0f);
            }
            else
            {
                DebugGame.LogError("未使用对象池对象请检查");
            }
        }
    }

    public void DestroyBulletByRPC2()
    {
        // Returns the object to the pool with no impact effect.
        if (GetComponent<PoolTick>() != null)
        {
            GetComponent<PoolTick>().DestorySelf(0f);
        }
        else
        {
            DebugGame.LogError("未使用对象池对象请检查");
        }
    }

    public void DestroyBulletByRPCForBounce(int hitID)
    {
        // Same as DestroyBulletByRPC, but the effect is parented to the player hit. If no
        // PlayerCtrl is found, it stays at the projectile's position.
        CreateOneHitEffect(transform.position, hitType, RoomDataGuiShow.instance.GetPlayerCtrl(hitID));
        if (hitTimes <= 0)   //保证一次RPC只销毁同一X ID的对象
        {
            if (GetComponent<PoolTick>() != null)
            {
                GetComponent<PoolTick>().DestorySelf(0f);
            }
            else
            {
                DebugGame.LogError("未使用对象池对象请检查");
            }
        }
    }
    //外部定义外部调用；
    public void SkillActionOnDestroy()
    {
        // Registered through PoolTick.SetDelegate. Most types spawn their own effect,
        // SKILL_ID_3001 and SKILL_ID_4003_1 map to other effect types, and every other type spawns
        // nothing.
        switch (hitType)
        {
            case HitPoolType.SKILL_ID_1001:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_1001);
                break;
            case HitPoolType.SKILL_ID_1002:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_1002);
                break;
            case HitPoolType.SKILL_ID_1003:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_1003);
                break;
            case HitPoolType.SKILL_ID_2001:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_2001);
                break;
            case HitPoolType.SKILL_ID_3001:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_3001_2);
                break;
            case HitPoolType.SKILL_ID_3002:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_3002);
                break;
            case HitPoolType.SKILL_ID_4003_1:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_4003_3);
                break;
            case HitPoolType.SKILL_ID_4008:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_4008);
                break;
        }
    }

    #region TAG2 STAR 04

    public void SkillSccondAction(float dTime)
    {
        // After dTime, a SKILL_ID_3005 object spawns its effect where it is at that moment.
        // OnDisable stops the coroutine if the object is pooled first.
        StartCoroutine(delaySecondAction(dTime));
    }

    IEnumerator delaySecondAction(float dTime)
    {
        yield return new WaitForSeconds(dTime);
        switch (hitType)
        {
            case HitPoolType.SKILL_ID_3005:
                CreateOneHitEffect(this.transform.position, HitPoolType.SKILL_ID_3005, null);
                break;
        }
    }
    #endregion

    public void SkillRemoveCollider(float dTime)
    {
        // The object keeps moving after the delay but stops registering triggers.
        StartCoroutine(delayRemoveColliderAction(dTime));
    }

    IEnumerator delayRemoveColliderAction(float dTime)
    {
        yield return new WaitForSeconds(dTime);
        gameObject.GetComponent<SphereCollider>().enabled = false;
    }

    public void SkillChangeDamageType(float dTime)
    {
        // After the delay, contacts use the Skill_Once branch until the next Start* call.
        StartCoroutine(delayChangeSkillDamageTypeAction(dTime));
    }

    IEnumerator delayChangeSkillDamageTypeAction(float dTime)
    {
        yield return new WaitForSeconds(dTime);
        selfDamageType = SkillDamageType.Skill_Once;
    }
    #endregion

    void OnDisable()
    {
        // Cancels pending delayed actions so they do not fire on a reused instance. hitType,
        // _damage, skillID, selfDamageType, fromPC and skillEffectList are not reset here, so the
        // next Start* call and external setters must set them again.
        StopAllCoroutines();
        continueHitTimesCounterDic.Clear();
        continueHitCounterDic.Clear();
        reflectID = -1;
        tracePlayerID = -1;
        lastTracePlayerID = -1;
        tracePlayer_T = null;
        waittingNextStep = false;
        lockSkill = false;
        reflectDirV3 = Vector3.zero;
        flyState = FlyState.Normal;
        hitIdList.Clear();
    }
}
