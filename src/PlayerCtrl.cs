using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 英雄控制器：挂在每个英雄预制件上（与 PhotonView、"Player" 标签的碰撞体同级）。
/// 移动、受伤、死亡与重生、技能释放与子弹、草丛与隐身、吃豆升级、被动技能。
/// </summary>
public class PlayerCtrl : Photon.MonoBehaviour
{
    /// <summary>本地玩家（非机器人）</summary>
    public static PlayerCtrl LocalPlayerInstance;
    static bool InGuide => MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1;

    [HideInInspector] public PlayPrivateData ppData;
    [HideInInspector] public int PlayerID;
    /// <summary>阵营（队伍 ID）</summary>
    [HideInInspector] public int SideID;
    [HideInInspector] public bool isRobot;
    [HideInInspector] public int Health;
    [HideInInspector] public int maxHealth;
    [HideInInspector] public bool HasDead;
    /// <summary>攻击中（技能要求停步）</summary>
    [HideInInspector] public bool isAttack;
    /// <summary>步进瞄准中</summary>
    [HideInInspector] public bool InWalkingAim;
    /// <summary>所在草丛/烟雾区域，0 为不在</summary>
    [HideInInspector] public int AreaNumber;
    /// <summary>所在烟雾区域</summary>
    public Dictionary<int, bool> fireSmokeAreaNumArray = new Dictionary<int, bool>();
    /// <summary>机器人随机移动方向（InductorManager 写入）</summary>
    [HideInInspector] public Vector3 randomV3;

    public Animator playerAni;
    public InductorManager inductorMgr;
    public PlayerUIMono playerUI;
    public Transform bulletShotPoint_T;
    public Transform search_T;
    public Transform AimAtTarget_T;
    public Transform CircleAimRoot_T;
    public Transform CircleAimTarget_T;
    public Transform WalkingDir_T;
    public Transform effectStay_T;
    /// <summary>机器人死亡后的重生等待（秒）</summary>
    public float robotRebornTime = 5f;

    public Transform player3DUI_Transform { get { return playerUI.player3DUI_Transform; } }

    // 状态：下标即 GetPlayerState 的下标
    const int SLOW = 0, INVINCIBLE = 1, INVISIBLE = 2, SILENT = 3, REFLECT = 4, REDUCE = 5, SPEEDUP = 6;
    readonly float[] stateTime = new float[7];
    readonly float[] stateValue = new float[7];

    public bool IsInvisible { get { return stateTime[INVISIBLE] > 0; } }
    public bool IsReflect { get { return stateTime[REFLECT] > 0; } }
    public bool IsSilent { get { return stateTime[SILENT] > 0; } }
    public bool CanAttack { get { return !HasDead && !IsSilent; } }

    int level = 1;
    int exp;
    float moveSpeed;
    int killStreak;
    long bulletCounter;
    Vector2 joyDir;
    long continueSkillId;
    readonly Dictionary<long, SkillSystem> bullets = new Dictionary<long, SkillSystem>();

    /// <summary>击杀@死亡@助攻；写入时更新 ScoreArray 与排行</summary>
    public string ppDataScoreStr
    {
        get { return ppData.ScoreArray[0] + "@" + ppData.ScoreArray[1] + "@" + ppData.ScoreArray[2]; }
        set
        {
            string[] _parts = value.Split('@');
            int _kills = int.Parse(_parts[0]);
            killStreak += Math.Max(0, _kills - ppData.ScoreArray[0]);
            for (int i = 0; i < 3; i++)
                ppData.ScoreArray[i] = int.Parse(_parts[i]);
            RoomDataGuiShow.instance.RefreshShowData();
        }
    }

    #region 生命周期

    void Start()
    {
        bool _isLocal = photonView.isMine && !isRobot;
        if (_isLocal)
            PlayerID = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id;
        else if (!isRobot && photonView.owner != null)
            PlayerID = int.Parse(photonView.owner.NickName);
        string _json = PhotonNetwork.room.GetJson(PlayerID);
        if (_json != null)
            ppData = new PlayPrivateData(JsonUtility.ToObjectFromJS(_json));
        else
        {
            DebugGame.LogError("房间里没有玩家数据 PlayerID=" + PlayerID);
            ppData = new PlayPrivateData { PlayerID = PlayerID, isRobot = isRobot };
        }
        ppData.playerCtrl = this;
        isRobot = ppData.isRobot;
        SideID = ppData.TeamID;
        ApplyLevel(false);
        Health = maxHealth;
        playerUI.Init();
        playerUI.playerNameText.text = ppData.NickName;
        playerUI.SetHealth(1f);
        playerUI.SetExp(0f);

        if (_isLocal)
        {
            LocalPlayerInstance = this;
            LaunchManager.instance.LocalPlayerCtrl = this;
            PlayerButtonEventReg.instance.Init(this, ppData.SkillIDList);
            PlayerButtonEventReg.instance.InitPassiveSkill(this);
            SearchSystem _search = search_T.GetComponent<SearchSystem>();
            if (_search != null)
                _search.BeginSearch(this, search_T);
        }
        if (isRobot && PhotonNetwork.isMasterClient)
            gameObject.AddComponent<AI_SkillComponent>();
        RoomDataGuiShow.instance.AddPlayer(this);
    }

    void Update()
    {
        TurnInductor();
        for (int i = 0; i < stateTime.Length; i++)
        {
            if (stateTime[i] <= 0)
                continue;
            stateTime[i] -= Time.deltaTime;
            if (stateTime[i] <= 0)
                OnStateChanged(i);
        }
        if (photonView.isMine && !isRobot && joyDir != Vector2.zero)
        {
            float _yaw = Camera.main != null ? Camera.main.transform.eulerAngles.y : 0f;
            Move(Quaternion.Euler(0, _yaw, 0) * new Vector3(joyDir.x, 0, joyDir.y));
        }
    }

    void OnDestroy()
    {
        if (LocalPlayerInstance == this)
            LocalPlayerInstance = null;
    }

    #endregion

    #region 移动

    public void JoyStickMoveStart()
    {
        photonView.RPC("RPC_RunTrigger", PhotonTargets.All);
    }

    public void JoyStickMoveEnd()
    {
        joyDir = Vector2.zero;
    }

    public void JoyStickControlMove(Vector2 _dir)
    {
        joyDir = _dir;
    }

    /// <summary>机器人按方向移动</summary>
    public void SmartMove(Vector3 _dir)
    {
        Move(_dir);
    }

    /// <summary>被外力牵引（如黑洞技能）</summary>
    public void ConstraintMove(Vector3 _dir, float _speed)
    {
        if (!HasDead && stateTime[INVINCIBLE] <= 0)
            StepTo(_dir, _speed * Time.deltaTime);
    }

    void Move(Vector3 _dir)
    {
        if (HasDead || isAttack || _dir == Vector3.zero)
            return;
        _dir.y = 0;
        float _speed = moveSpeed * (1 + (stateTime[SLOW] > 0 ? stateValue[SLOW] : 0)) * (1 + (stateTime[SPEEDUP] > 0 ? stateValue[SPEEDUP] : 0));
        StepTo(_dir, Mathf.Max(0, _speed) * Time.deltaTime);
        if (!InWalkingAim)
            playerAni.transform.rotation = Quaternion.LookRotation(_dir);
    }

    /// <summary>沿方向移动一段距离，墙挡住则不动</summary>
    void StepTo(Vector3 _dir, float _distance)
    {
        _dir.y = 0;
        if (_dir == Vector3.zero)
            return;
        _dir = _dir.normalized;
        RaycastHit _hit;
        if (!Physics.Raycast(transform.position, _dir, out _hit, _distance + 0.3f, 1 << LayerMask.NameToLayer("Wall")))
            transform.position += _dir * _distance;
    }

    #endregion

    #region 生命、死亡与重生

    public void SetHealth(int _value)
    {
        Health = Math.Clamp(_value, 0, maxHealth);
        playerUI.SetHealth(maxHealth > 0 ? (float)Health / maxHealth : 0f);
    }

    /// <summary>受到伤害（在本对象的拥有者端调用）</summary>
    public void OnDamage(int _damage, int _fromId, List<SkillEffect> _effects, Transform _from)
    {
        if (HasDead || stateTime[INVINCIBLE] > 0)
            return;
        if (stateTime[REDUCE] > 0)
            _damage = Mathf.CeilToInt(_damage * (1 - stateValue[REDUCE]));
        if (_fromId != PlayerID)
        {
            int _sum;
            ppData.DamageList.TryGetValue(_fromId, out _sum);
            ppData.DamageList[_fromId] = _sum + _damage;
        }
        if (_effects != null)
        {
            foreach (SkillEffect _effect in _effects)
            {
                if (_effect.effectType == SkillEffectType.Deceleration)
                    photonView.RPC("RPC_SetState", PhotonTargets.All, SLOW, _effect.effectTime, _effect.effectValue);
                else if (_effect.effectType == SkillEffectType.Silent)
                    photonView.RPC("RPC_SetState", PhotonTargets.All, SILENT, _effect.effectTime, _effect.effectValue);
            }
        }
        SetHealth(Health - _damage);
        if (Health <= 0)
            Die(_fromId);
    }

    void Die(int _killerId)
    {
        HasDead = true;
        isAttack = false;
        ppData.wasKilledby_ID = _killerId;
        photonView.RPC("RPC_HitEffectShow", PhotonTargets.All, transform.position, HitPoolType.DEATH_EFFECT, _killerId);
        HideBody(true);
        PlayerCtrl _killer = RoomDataGuiShow.instance.GetPlayerCtrl(_killerId);
        if (_killer != null && _killerId != PlayerID)
        {
            LaunchManager.instance.photonView.RPC("AddDyingMsg", PhotonTargets.All, _killer.ppData.NickName, ppData.NickName, _killer.killStreak + 1);
            PhotonPlayer _owner = _killer.photonView.owner;
            if (_owner != null)
                LaunchManager.instance.photonView.RPC("AddScoreToPlayer", _owner, new int[] { 1, 0, 0 }, _killer.isRobot, _killerId);
            else
                LaunchManager.instance.photonView.RPC("AddScoreToPlayer", PhotonTargets.MasterClient, new int[] { 1, 0, 0 }, _killer.isRobot, _killerId);
        }
        killStreak = 0;
        if (isRobot)
        {
            RoomDataGuiShow.instance.OnRobotDeath(PlayerID);
            if (!InGuide)
                StartCoroutine(RobotReborn());
            else if (FindObjectsOfType<PlayerCtrl>().All(p => !p.isRobot || p.HasDead))
                BaseMgrSingleton<MgrGuid>.Instance.ReqGuidForNext();
        }
        else
        {
            RoomDataGuiShow.instance.OnDeath(PlayerID);
            MyGameManager.Instance.Death(Reborn);
        }
    }

    IEnumerator RobotReborn()
    {
        yield return new WaitForSeconds(robotRebornTime);
        Reborn();
    }

    void Reborn()
    {
        HasDead = false;
        ppData.DamageList.Clear();
        SetHealth(maxHealth);
        int _posId;
        PhotonNetwork.room.GetTeamPosID_Dic().TryGetValue(SideID, out _posId);
        transform.position = MyGameManager.Instance.GetRandomPos(_posId);
        HideBody(false);
        if (!isRobot)
            RoomDataGuiShow.instance.OnReborn();
        if (LocalPlayerInstance != null)
            RoomDataGuiShow.instance.RefreshHidePlayerInArea();
    }

    #endregion

    #region 显隐、草丛

    public void HideBody(bool _hide)
    {
        CommonFunction.SetObjActive(playerAni.gameObject, !_hide && !HasDead);
        CommonFunction.SetObjActive(playerUI.gameObject, !_hide && !HasDead);
    }

    /// <summary>感应器（闪现点、AI 避墙点）随模型转向；它不在模型下，模型隐藏时照常工作</summary>
    void TurnInductor()
    {
        inductorMgr.transform.rotation = playerAni.transform.rotation;
    }

    /// <summary>隐身者的显示：对队友与自己可见，对敌人不可见</summary>
    public void PlayerInvisibleShow(bool _isShow, bool _isHalf)
    {
        HideBody(!_isShow);
    }

    public void BreakIfInvisible()
    {
        if (IsInvisible)
            photonView.RPC("RPC_SetState", PhotonTargets.All, INVISIBLE, 0f, 0f);
    }

    public void PlayerChangeArea(int _area, bool _isEnter)
    {
        if (_isEnter)
            AreaNumber = _area;
        else if (AreaNumber == _area)
            AreaNumber = 0;
        if (LocalPlayerInstance != null)
            RoomDataGuiShow.instance.RefreshHidePlayerInArea();
    }

    public void PlayerChangeAreaForFireSmoke(int _area, bool _isEnter)
    {
        if (_isEnter == fireSmokeAreaNumArray.ContainsKey(_area))
            return;
        if (_isEnter)
            fireSmokeAreaNumArray[_area] = true;
        else
            fireSmokeAreaNumArray.Remove(_area);
        PlayerChangeArea(_area, _isEnter);
    }

    void RefreshInvisible()
    {
        if (LocalPlayerInstance == null)
            return;
        if (IsInvisible)
            PlayerInvisibleShow(SideID == LocalPlayerInstance.SideID, true);
        else
        {
            HideBody(false);
            RoomDataGuiShow.instance.RefreshHidePlayerInArea();
        }
    }

    #endregion

    #region 状态

    /// <summary>各状态是否生效：[0]减速 [1]无敌 [2]隐身 [3]沉默 [4]反弹 [5]减伤 [6]加速</summary>
    public int[] GetPlayerState()
    {
        int[] _state = new int[stateTime.Length];
        for (int i = 0; i < _state.Length; i++)
            _state[i] = stateTime[i] > 0 ? 1 : 0;
        return _state;
    }

    [PunRPC]
    void RPC_SetState(int _state, float _time, float _value)
    {
        stateTime[_state] = _time;
        stateValue[_state] = _value;
        OnStateChanged(_state);
    }

    void OnStateChanged(int _state)
    {
        if (_state == SILENT && this == LocalPlayerInstance)
            PlayerButtonEventReg.instance.SlienceAllSkill(IsSilent);
        else if (_state == INVISIBLE)
            RefreshInvisible();
    }

    /// <summary>技能效果列表：技能信息表的 buff 各列按 ';' 分隔，一一对应</summary>
    public List<SkillEffect> GetSelfSkillEffectList(int _skillId)
    {
        List<SkillEffect> _list = new List<SkillEffect>();
        RefSkillInfo _rsi = RefInfo(_skillId);
        if (_rsi == null || string.IsNullOrEmpty(_rsi.skillBuffEffectList))
            return _list;
        string[] _types = _rsi.skillBuffEffectList.Split(';');
        for (int i = 0; i < _types.Length; i++)
        {
            SkillEffect _effect = new SkillEffect();
            _effect.effectType = (SkillEffectType)Enum.Parse(typeof(SkillEffectType), _types[i].Trim(), true);
            _effect.effectValue = Column(_rsi.skillBuffEffectValue, i);
            _effect.effectCount = (int)Column(_rsi.skillBuffEffectCount, i);
            _effect.effectInterval = Column(_rsi.skillBuffEffectInterval, i);
            _effect.effectTime = Column(_rsi.skillBuffEffectTime, i);
            _list.Add(_effect);
        }
        return _list;
    }

    static float Column(string _column, int _index)
    {
        string[] _parts = (_column ?? string.Empty).Split(';');
        return _index < _parts.Length && _parts[_index].Trim().Length > 0 ? float.Parse(_parts[_index], System.Globalization.CultureInfo.InvariantCulture) : 0f;
    }

    #endregion

    #region 成长：吃豆、升级、被动

    public void EatBean(int _beanId, int _exp, int _beanType)
    {
        if (!photonView.isMine || HasDead)
            return;
        exp += _exp;
        ppData.PlayerScore += _exp;
        if (this == LocalPlayerInstance)
            MyGameManager.Instance.CreateExpsObj(_exp);
        RefPlayerLevel _next;
        while ((_next = BaseRefDataSingleton<RefPlayerLevelList>.Instance.GetRefPlayerLevelById(ppData.HeroID, level)) != null
            && _next.levelExp > 0 && exp >= _next.levelExp
            && BaseRefDataSingleton<RefPlayerLevelList>.Instance.GetRefPlayerLevelById(ppData.HeroID, level + 1) != null)
        {
            level++;
            ApplyLevel(true);
        }
        RefPlayerLevel _cur = BaseRefDataSingleton<RefPlayerLevelList>.Instance.GetRefPlayerLevelById(ppData.HeroID, level);
        playerUI.SetExp(_cur != null && _cur.levelExp > 0 ? Mathf.Clamp01((float)exp / _cur.levelExp) : 1f);
    }

    /// <summary>按英雄等级表设置属性（无该等级行时用英雄初始值）；升级时回满血，本地玩家选被动</summary>
    void ApplyLevel(bool _levelUp)
    {
        RefHero _hero = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(ppData.HeroID);
        RefPlayerLevel _row = BaseRefDataSingleton<RefPlayerLevelList>.Instance.GetRefPlayerLevelById(ppData.HeroID, level);
        maxHealth = _row != null ? _row.levelHp : _hero != null ? _hero.InitHp : 0;
        ppData.playerMaxAp = _row != null ? _row.levelAp : _hero != null ? _hero.InitAp : 0;
        moveSpeed = _row != null ? _row.levelSpeed : _hero != null ? _hero.InitSp : 0;
        ppData.playerScaleRate = _row != null && _row.levelScaleRate > 0 ? _row.levelScaleRate : 1f;
        ppData.playerCoolCDRate = 0f;
        foreach (int _id in ppData.passiveSkillIdList)
        {
            RefSkillInfo _p = RefInfo(_id);
            if (_p == null) continue;
            if (_id == 5001) maxHealth += _p.skillValue;
            else if (_id == 5002) ppData.playerMaxAp += _p.skillValue;
            else if (_id == 5003) moveSpeed *= 1f + _p.skillValueRate;
            else if (_id == 5004) ppData.playerCoolCDRate += _p.skillValueRate;
        }
        transform.localScale = Vector3.one * ppData.playerScaleRate;
        playerUI.playerLevelText.text = level.ToString();
        if (!_levelUp)
            return;
        SetHealth(maxHealth);
        if (this == LocalPlayerInstance && !InGuide)
            PlayerButtonEventReg.instance.CreateRandomSkill(this);
    }

    /// <summary>选中一个被动：5001 生命上限、5002 攻击、5003 速度、5004 冷却（见 ApplyLevel），5012 生命回复比例，5015 结算额外金币</summary>
    public void SetPassiveSkill(RefSkill _skill)
    {
        ppData.passiveSkillIdList.Add(_skill.skillId);
        RefSkillInfo _rsi = RefInfo(_skill.skillId);
        if (_skill.skillId == 5012 && _rsi != null)
            ppData.player_5012_Rate += _rsi.skillValueRate;
        else if (_skill.skillId == 5015 && _rsi != null)
            ppData.player_5015_Value += _rsi.skillValue;
        int _max = maxHealth;
        ApplyLevel(false);
        SetHealth(Health + maxHealth - _max);
        if (this == LocalPlayerInstance)
            PlayerButtonEventReg.instance.UpdateMyPassiveSkillList(this, ppData.passiveSkillIdList);
    }

    #endregion

    #region 技能释放

    public long GetBulletID()
    {
        return ((long)PlayerID << 32) | ++bulletCounter;
    }

    public void BeginAttackAni(int _skillId)
    {
        RefSkillInfo _rsi = RefInfo(_skillId);
        playerAni.SetInteger("SkillNum", _rsi != null ? _rsi.skillAniNum : 1);
        photonView.RPC("RPC_AttackTrigger", PhotonTargets.All);
        StartCoroutine(EndAttackAni(_rsi != null ? _rsi.skillAttackDelayTimes : 0f));
    }

    IEnumerator EndAttackAni(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        playerAni.SetInteger("SkillNum", 0);
        photonView.RPC("RPC_RunTrigger", PhotonTargets.All);
    }

    /// <summary>反弹（技能 3003）</summary>
    public void Skill_22_Reflect() { SetTimedState(REFLECT, 3003); }
    /// <summary>隐身（技能 4002）</summary>
    public void Skill_21_Invisible() { SetTimedState(INVISIBLE, 4002); }
    /// <summary>无敌（技能 6003）</summary>
    public void Skill_18_Invincible() { SetTimedState(INVINCIBLE, 6003); }
    /// <summary>减伤（技能 2004），比例为 SkillValueRate</summary>
    public void Skill_2004_DamageReduction() { SetTimedState(REDUCE, 2004); }
    /// <summary>加速（技能 6005），比例为 SkillValueRate</summary>
    public void Skill_17_SpeedUp() { SetTimedState(SPEEDUP, 6005); }

    void SetTimedState(int _state, int _skillId)
    {
        RefSkillInfo _rsi = RefInfo(_skillId);
        if (_rsi != null)
            photonView.RPC("RPC_SetState", PhotonTargets.All, _state, _rsi.skillContinueTime, _rsi.skillValueRate);
    }

    /// <summary>重置其他技能冷却（技能 6006）</summary>
    public void Skill_30_ResetSkillCD()
    {
        PlayerButtonEventReg.instance.ResetAllSkillCDTime();
    }

    /// <summary>闪现到前方可落脚处（技能 6002）</summary>
    public void Skill_16_Flash()
    {
        TurnInductor();
        transform.position = inductorMgr.GetFlashPoint();
    }

    /// <summary>跳到指定位置（技能 6009）</summary>
    public void Skill_6009_Flash(Vector3 _target)
    {
        transform.position = new Vector3(_target.x, transform.position.y, _target.z);
    }

    /// <summary>追踪技能（技能 4001，被反弹时由反弹者放出）：网络对象 TraceSystem 朝前飞，射程 SkillRange 在 SkillDestroyTimes 秒内飞完，
    /// 其 TraceComponent 找到的第一个敌人被追踪并受伤</summary>
    public void Skill_12_TraceSkill(bool _isReflect)
    {
        RefSkillInfo _rsi = RefInfo(4001);
        GameObject _go = PhotonNetwork.Instantiate("ZX_Skill/Effect/Skill_4001_Projectile", bulletShotPoint_T.position, playerAni.transform.rotation, 0);
        TraceSystem _trace = _go.GetComponent<TraceSystem>();
        _trace.SkillStart(this, _rsi.skillRange / _rsi.skillDestroyTimes * Time.fixedDeltaTime, _rsi, SideID, TraceType.TargetTrace);
        _trace.AutoDestroy(_rsi.skillDestroyTimes);
    }

    /// <summary>治疗（技能 6007）：回复 SkillValue + SkillValueRate × 攻击的生命，脚下放出施法特效（攻击特效池）</summary>
    public void Skill_6007_Cast()
    {
        SetHealth(Health + Damage(RefInfo(6007)));
        GameObject _cast = WeaponPool.instance.GetAttackGO(AttackPoolType.ATK_SKILL_ID_6007);
        _cast.transform.position = transform.position;
        _cast.transform.localScale = Vector3.one;
        _cast.GetComponent<AttackPoolTick>().DestorySelf(1f);
    }

    /// <summary>雷击（技能 6008）：范围伤害落在 SkillRange 内最近的敌人处，没有则落在自己脚下</summary>
    public void Skill_6008_Cast()
    {
        Transform _target = RoomDataGuiShow.instance.GetNearOtherTeamPlayerTrans(this);
        bool _inRange = _target != null && Vector3.Distance(_target.position, transform.position) <= RefInfo(6008).skillRange;
        photonView.RPC("RPC_CircleSkill_Attack", PhotonTargets.All, GetBulletID(), _inRange ? _target.position : transform.position, 6008);
    }

    #endregion

    #region 子弹与范围技能（RPC）

    static RefSkillInfo RefInfo(int _skillId)
    {
        return BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(_skillId);
    }

    int Damage(RefSkillInfo _rsi)
    {
        return _rsi == null ? 1 : _rsi.skillValue + Mathf.CeilToInt(_rsi.skillValueRate * ppData.playerMaxAp);
    }

    static HitPoolType HitTypeOf(int _skillId)
    {
        HitPoolType _type;
        if (_skillId == 4003)
            return HitPoolType.SKILL_ID_4003_1;
        return Enum.TryParse("SKILL_ID_" + _skillId, out _type) && _type < HitPoolType.MAX ? _type : HitPoolType.HIT_EFFECT_01;
    }

    /// <summary>从子弹池取出技能对象（WeaponPoolType.SKILL_ID_技能号），登记到子弹表</summary>
    SkillSystem Spawn(long _bulletId, int _skillId, Vector3 _pos, Quaternion _rot)
    {
        GameObject _go = WeaponPool.instance.GetGO((WeaponPoolType)Enum.Parse(typeof(WeaponPoolType), "SKILL_ID_" + _skillId));
        _go.transform.position = _pos;
        _go.transform.rotation = _rot;
        SkillSystem _bs = _go.GetComponent<SkillSystem>();
        _bs.fromPC = this;
        _bs.skillID = _skillId;
        _bs.tempID = _bulletId;
        _bs.SetEffect(GetSelfSkillEffectList(_skillId));
        bullets[_bulletId] = _bs;
        return _bs;
    }

    /// <summary>子弹：射程 SkillRange 在 SkillDestroyTimes 秒内飞完</summary>
    [PunRPC]
    void RPC_Shot(long _bulletId, Vector3 _pos, Vector3 _angle, int _skillId, bool _isReflect)
    {
        Fly(_bulletId, _skillId, _pos, Quaternion.Euler(_angle), SkillDamageType.Skill_Bullet);
    }

    void Fly(long _bulletId, int _skillId, Vector3 _pos, Quaternion _rot, SkillDamageType _damageType)
    {
        RefSkillInfo _rsi = RefInfo(_skillId);
        float _life = _rsi != null && _rsi.skillDestroyTimes > 0 ? _rsi.skillDestroyTimes : 1f;
        float _speed = (_rsi != null ? _rsi.skillRange : 1f) / _life * Time.fixedDeltaTime;
        Spawn(_bulletId, _skillId, _pos, _rot).StartMove(_speed, _life, SideID, Damage(_rsi), HitTypeOf(_skillId), true, _damageType);
    }

    /// <summary>范围技能：SkillRange 为半径；有持续时间的按 RefreshRate 间隔连续伤害，否则一次。6001 为向 WalkingDir_T 方向飞出、每个目标只伤一次的波；
    /// 1003 为炸弹，碰到第一个敌人或到时即爆炸</summary>
    [PunRPC]
    void RPC_CircleSkill_Attack(long _bulletId, Vector3 _pos, int _skillId)
    {
        RefSkillInfo _rsi = RefInfo(_skillId);
        if (_skillId == 6001)
        {
            Fly(_bulletId, _skillId, _pos, WalkingDir_T.rotation, SkillDamageType.Skill_Once);
            return;
        }
        SkillSystem _bs = Spawn(_bulletId, _skillId, _pos, playerAni.transform.rotation);
        StartArea(_bs, _rsi, _rsi != null ? _rsi.skillDestroyTimes : 1f);
        if (_skillId == 3005 && _rsi != null)
            _bs.SkillSccondAction(_rsi.skillAttackDelayTimes);
    }

    void StartArea(SkillSystem _bs, RefSkillInfo _rsi, float _stayTime)
    {
        bool _continue = _rsi != null && _rsi.skillContinueTime > 0;
        _bs.transform.localScale = Vector3.one * (_rsi != null && _rsi.skillRange > 0 ? _rsi.skillRange : 1f);
        _bs.Start_CircleSkill(0f, _stayTime, SideID, Damage(_rsi), HitTypeOf(_bs.skillID),
            _bs.skillID == 1003 ? SkillDamageType.Skill_Bullet : _continue ? SkillDamageType.Skill_AreaContinueHit : SkillDamageType.Skill_Once,
            _rsi != null && _rsi.skillRefreshRate > 0 ? _rsi.skillRefreshRate : 1f);
    }

    /// <summary>步进技能：跟随自身的持续范围伤害，持续 SkillContinueTime 或到 RPC_ContinueSkillBreak</summary>
    [PunRPC]
    void RPC_ContinueSkill_Attack(int _skillId)
    {
        RPC_ContinueSkillBreak();
        RefSkillInfo _rsi = RefInfo(_skillId);
        continueSkillId = GetBulletID();
        SkillSystem _bs = Spawn(continueSkillId, _skillId, transform.position, playerAni.transform.rotation);
        _bs.transform.SetParent(effectStay_T);
        StartArea(_bs, _rsi, _rsi != null ? _rsi.skillContinueTime : 1f);
    }

    [PunRPC]
    void RPC_ContinueSkillBreak()
    {
        SkillSystem _bs;
        if (bullets.TryGetValue(continueSkillId, out _bs))
        {
            bullets.Remove(continueSkillId);
            _bs.GetComponent<PoolTick>().DestorySelf(0f);
        }
    }

    /// <summary>烟雾区域（技能 1007）</summary>
    [PunRPC]
    void RPC_1007_Attack(long _bulletId, Vector3 _pos, int _playerId)
    {
        RefSkillInfo _rsi = RefInfo(1007);
        GameObject _go = WeaponPool.instance.GetGO(WeaponPoolType.SKILL_ID_1007);
        _go.transform.position = _pos;
        _go.transform.localScale = Vector3.one * (_rsi != null && _rsi.skillRange > 0 ? _rsi.skillRange : 1f);
        FireSmokeSystem _smoke = _go.GetComponent<FireSmokeSystem>();
        _smoke.fromPC = this;
        _smoke.Start_CircleSkill(_rsi != null ? _rsi.skillDestroyTimes : 1f, SideID, _rsi != null && _rsi.skillRefreshRate > 0 ? _rsi.skillRefreshRate : 1f);
    }

    /// <summary>扇形连发（技能 1002）：_count 发子弹每隔 _interval 秒一发，方向从 _angle - _spread/2 到 _angle + _spread/2 依次均分</summary>
    [PunRPC]
    void RPC_Skill14_Shot(long _bulletId, Vector3 _pos, int _count, float _interval, int _angle, int _spread, int _skillId, bool _isReflect)
    {
        StartCoroutine(FanShot(_bulletId, _pos, _count, _interval, _angle, _spread, _skillId));
    }

    IEnumerator FanShot(long _bulletId, Vector3 _pos, int _count, float _interval, int _angle, int _spread, int _skillId)
    {
        for (int i = 0; i < _count; i++)
        {
            float _yaw = _angle - _spread / 2f + (_count > 1 ? _spread * i / (_count - 1f) : _spread / 2f);
            // 每发子弹各有编号，放在之后子弹编号碰不到的高位
            Fly(_bulletId + ((long)i << 24), _skillId, _pos, Quaternion.Euler(0, _yaw, 0), SkillDamageType.Skill_Bullet);
            yield return new WaitForSeconds(_interval);
        }
    }

    /// <summary>回旋镖（技能 2003）：从 _from 飞向 _target，飞过 SkillRange 后折返到自己身边消失，往返途中每次碰到敌人都造成伤害</summary>
    [PunRPC]
    void RPC_Skill15_Shot(long _bulletId, Vector3 _from, Vector3 _target, int _skillId, bool _isReflect)
    {
        RefSkillInfo _rsi = RefInfo(_skillId);
        Spawn(_bulletId, _skillId, _from, Quaternion.identity).Start_CircleRoundSkill(_rsi.skillRange / _rsi.skillDestroyTimes * Time.fixedDeltaTime,
            SideID, Damage(_rsi), HitTypeOf(_skillId), SkillDamageType.Skill_Once, _target);
    }

    /// <summary>子弹已被本地回收，移出子弹表</summary>
    public void DestroyBullet(int _skillId, long _bulletId, int _hitTimes = 0)
    {
        bullets.Remove(_bulletId);
    }

    [PunRPC]
    void RPC_DestroyBullet(int _skillId, long _bulletId, int _hitTimes)
    {
        SkillSystem _bs;
        if (!bullets.TryGetValue(_bulletId, out _bs))
            return;
        _bs.hitTimes = _hitTimes;
        if (_hitTimes <= 0)
            bullets.Remove(_bulletId);
        _bs.DestroyBulletByRPC();
    }

    [PunRPC]
    void RPC_DestroyBullet2(int _skillId, long _bulletId)
    {
        SkillSystem _bs;
        if (bullets.TryGetValue(_bulletId, out _bs))
        {
            bullets.Remove(_bulletId);
            _bs.DestroyBulletByRPC2();
        }
    }

    [PunRPC]
    void RPC_SkillBounce(int _skillId, long _bulletId, int _hitId, int _nextId, int _hitTimes)
    {
        SkillSystem _bs;
        if (!bullets.TryGetValue(_bulletId, out _bs))
            return;
        _bs.hitTimes = _hitTimes;
        _bs.DoBounce(_hitId, _nextId);
        if (_nextId < 0 || _hitTimes <= 0)
        {
            bullets.Remove(_bulletId);
            _bs.hitTimes = 0;
            _bs.DestroyBulletByRPCForBounce(_hitId);
        }
    }

    [PunRPC]
    void RPC_HitEffectShow(Vector3 _pos, HitPoolType _hitType, int _fromId)
    {
        GameObject _hit = WeaponPool.instance.GetHitGO(_hitType);
        _hit.transform.position = _pos;
        _hit.GetComponent<HitPoolTick>().DestorySelf(1f);
    }

    [PunRPC]
    void RPC_AttackTrigger()
    {
        playerAni.SetTrigger("Attack");
    }

    [PunRPC]
    void RPC_RunTrigger()
    {
        playerAni.SetTrigger("Run");
    }

    /// <summary>房主把场上的豆子发给新进入的玩家</summary>
    [PunRPC]
    void CreateBeansOnConnected(int[] _ids, Vector2[] _positions, int _createId)
    {
        if (this == LocalPlayerInstance)
            MyGameManager.Instance.AddLotBeanOnEnterRoom(_ids, _positions, _createId);
    }

    #endregion
}
