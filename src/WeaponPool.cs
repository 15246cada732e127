/*
 * Keeps three object pools of skill effects, keyed by AttackPoolType, WeaponPoolType and
 * HitPoolType, with one queue per enum value. Start publishes the static instance, builds the
 * queues and the prefab path lists, then starts a coroutine that preloads initWeaponPoolCount
 * copies of every prefab and afterwards may start StartGuidTask. The Get methods take a queued
 * object or instantiate a new one, tag it with its pool type through a tick component and activate
 * it. The Recycle methods hide and reset an object and queue it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponPool : MonoBehaviour
{

    /// <summary>
    /// Set in Start, so other objects must not read it before this component's Start has run.
    /// </summary>
    public static WeaponPool instance;//静态基类
    /// <summary>
    /// Set true only after the preload coroutine has gone through every pool.
    /// </summary>
    private bool _isLoad = false;
    public Transform poolObjStay_T, effectShow_T;//根节点 外显武器

    /// <summary>
    /// Prefab paths for Resources.Load, where position i holds the prefab for enum value i. The
    /// order of each list must match AttackPoolType, WeaponPoolType and HitPoolType, and each list
    /// needs an entry for every value below MAX.
    /// </summary>
    private List<string> attackGoList; //技能武器
    private List<string> weaponGoList; //子弹
    private List<string> hitGoList; //受击
    /// <summary>
    /// One queue per enum value. A queued object is inactive under poolObjStay_T, and a dequeued
    /// one is in use.
    /// </summary>
    private Dictionary<AttackPoolType, Queue<Transform>> AttackPoolDic;
    private Dictionary<WeaponPoolType, Queue<Transform>> WeaponPoolDic;
    private Dictionary<HitPoolType, Queue<Transform>> HitPoolDic;

    /// <summary>
    /// With the default of 2, preload makes two copies of every prefab, so an AttackPoolType.MAX of
    /// 12 would produce 24 attack objects.
    /// </summary>
    [Tooltip("初始化时生成在缓冲池的武器个数/每个技能")]public int initWeaponPoolCount = 2;//每个武器池的资源个数

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

        instance = this;

        //初始化对象池
        _isLoad = false;

        AttackPoolDic = new Dictionary<AttackPoolType, Queue<Transform>>();
        WeaponPoolDic = new Dictionary<WeaponPoolType, Queue<Transform>>();
        HitPoolDic = new Dictionary<HitPoolType, Queue<Transform>>();

        attackGoList = new List<string>();
        weaponGoList = new List<string>();
        hitGoList = new List<string>();

        // Every enum value below MAX gets an empty queue up front, so Get and Recycle lookups find
        // a key for any value in range.
        for (int i = 0; i < (int)AttackPoolType.MAX; i++)
        {
            AttackPoolDic.Add((AttackPoolType)(i), new Queue<Transform>());
        }
        for (int i = 0; i < (int)WeaponPoolType.MAX; i++)
        {
            WeaponPoolDic.Add((WeaponPoolType)(i), new Queue<Transform>());
        }

        for (int i = 0; i < (int)HitPoolType.MAX; i++)
        {
            HitPoolDic.Add((HitPoolType)(i), new Queue<Transform>());
        }

        #region 技能动画路径
        // Index 0 pairs with AttackPoolType value 0, so inserting or removing a line moves every
        // later type onto the wrong prefab.
        attackGoList.Add("ZX_Skill/Effect/Skill_4001_Projectile");        //技能伤害  4001
        attackGoList.Add("DoNotDeleteThisPrefab");//技能伤害  4002
        attackGoList.Add("DoNotDeleteThisPrefab");//技能伤害  4003
        attackGoList.Add("ZX_Skill/Effect/Skill_30002_Cast");//技能伤害  4006
        attackGoList.Add("ZX_Skill/Effect/Skill_6005_Cast");//技能伤害  6002
        attackGoList.Add("ZX_Skill/Effect/Skill_6003_Cast");//技能伤害  6003
        attackGoList.Add("ZX_Skill/Effect/Skill_1015_Cast");//技能伤害  1015
        attackGoList.Add("ZX_Skill/Effect/Skill_1011_Cast_R");//技能伤害  1011
        attackGoList.Add("ZX_Skill/Effect/Skill_1017_Cast");//技能伤害  1017
        attackGoList.Add("ZX_Skill/Effect/Skill_6006_Cast");//技能伤害  6006
        attackGoList.Add("ZX_Skill/Effect/Skill_6007_Cast");//技能伤害  6007
        attackGoList.Add("ZX_Skill/Effect/Skill_2004_Cast");//技能伤害  2004



        #endregion
        #region 技能动画路径
        // Read by index as WeaponPoolType, with the same ordering rule as the attack list.
        weaponGoList.Add("ZX_Skill/Effect/Skill_2001_Projectile");//子弹  2001
        weaponGoList.Add("ZX_Skill/Effect/Skill_1001_Projectile");//子弹  1001
        weaponGoList.Add("ZX_Skill/Effect/Skill_1005_Cast");//子弹  1005
        weaponGoList.Add("ZX_Skill/Effect/Skill_3001_Cast");//子弹  3001
        weaponGoList.Add("DoNotDeleteThisPrefab");//子弹  4002
        weaponGoList.Add("DoNotDeleteThisPrefab");//子弹  4003
        weaponGoList.Add("ZX_Skill/Effect/Skill_1002_Cast");//子弹  1002
        weaponGoList.Add("ZX_Skill/Effect/Skill_1006_Projectile");//子弹  1006
        weaponGoList.Add("ZX_Skill/Effect/Skill_30002_Hit");//子弹  4006
        weaponGoList.Add("ZX_Skill/Effect/Skill_4005_Cast");//子弹  4005
        weaponGoList.Add("ZX_Skill/Effect/Skill_1017_Projectile");//子弹  1017
        weaponGoList.Add("ZX_Skill/Effect/Skill_3002_Projectile");//子弹  3002
        weaponGoList.Add("ZX_Skill/Effect/Skill_4003_Cast");//子弹  4003
        weaponGoList.Add("ZX_Skill/Effect/Skill_3005_Cast");//子弹  3005
        weaponGoList.Add("ZX_Skill/Effect/Skill_2002_Cast");//子弹  2002
        weaponGoList.Add("ZX_Skill/Effect/Skill_1003_Cast");//子弹  1003
        weaponGoList.Add("ZX_Skill/Effect/Skill_4007_Cast");//子弹  4007
        weaponGoList.Add("ZX_Skill/Effect/Skill_6010_Cast");//子弹  6010
        weaponGoList.Add("ZX_Skill/Effect/Skill_6004_Cast");//子弹  6004
        weaponGoList.Add("ZX_Skill/Effect/Skill_6008_Cast");//子弹  6008
        weaponGoList.Add("ZX_Skill/Effect/Skill_6009_Cast");//子弹  6009
        weaponGoList.Add("ZX_Skill/Effect/Skill_6001_Cast");//子弹  6001
        weaponGoList.Add("ZX_Skill/Effect/Skill_1004_Cast");//子弹  1004
        weaponGoList.Add("ZX_Skill/Effect/Skill_2008_Cast");//子弹  2008
        weaponGoList.Add("ZX_Skill/Effect/Skill_4008_Projectile");//子弹  4008
        weaponGoList.Add("ZX_Skill/Effect/Skill_1007_Cast");//子弹  1007


        #endregion

        #region 技能动画路径
        // Read by index as HitPoolType, including by TraceSystem through GetHitGO, with the same
        // ordering rule.
        hitGoList.Add("DoNotDeleteThisPrefab");//HIT_01,       
        hitGoList.Add("ZX_Skill/Effect/Skill_2001_Hit");//HIT_02,       2001
        hitGoList.Add("ZX_Skill/Effect/Skill_1001_Hit");//HIT_03,       1001
        hitGoList.Add("ZX_Skill/Effect/Skill_1005_Hit");//HIT_04,       1005
        hitGoList.Add("ZX_Skill/Effect/Skill_3001_Hit");//HIT_05,       3001
        hitGoList.Add("ZX_Skill/Effect/Skill_3001_Hit");//HIT_06,       3001
        hitGoList.Add("DoNotDeleteThisPrefab");//HIT_07,       4002
        hitGoList.Add("DoNotDeleteThisPrefab");//HIT_08,       4003
        hitGoList.Add("ZX_Skill/Effect/Skill_1002_Hit");//HIT_09,       1002
        hitGoList.Add("ZX_Skill/Effect/Skill_1006_Hit");//HIT_11,       1006
        hitGoList.Add("ZX_Skill/Effect/Skill_30002_Projectile");//HIT_12,       4006
        hitGoList.Add("ZX_Skill/Effect/Skill_4005_Hit");//HIT_13,       4005
        hitGoList.Add("ZX_Skill/Effect/Skill_1017_Hit");//HIT_14        1017
        hitGoList.Add("ZX_Skill/Effect/Skill_3002_Hit");//HIT_15        3002
        hitGoList.Add("ZX_Skill/Effect/Skill_4003_Hit1");//HIT_16        4003
        hitGoList.Add("ZX_Skill/Effect/Skill_4003_Hit2");//HIT_17        4003
        hitGoList.Add("ZX_Skill/Effect/Skill_4003_Hit3");//HIT_18        4003
        hitGoList.Add("ZX_Skill/Effect/Skill_3005_Hit");//HIT_19        3005
        hitGoList.Add("ZX_Skill/Effect/Skill_2002_Hit1");//HIT_20        2002
        hitGoList.Add("ZX_Skill/Effect/Skill_2002_Hit2");//HIT_21        2002
        hitGoList.Add("ZX_Skill/Effect/Skill_1003_Hit");//HIT_22        1003
        hitGoList.Add("ZX_Skill/Effect/Skill_6010_Hit");//HIT_23        6010
        hitGoList.Add("ZX_Skill/Effect/Skill_1015_Cast_2");//HIT_24        1015
        hitGoList.Add("ZX_Skill/Effect/Skill_6004_Hit");//HIT_25        6004
        hitGoList.Add("ZX_Skill/Effect/Skill_6009_Hit");//HIT_26        6009
        hitGoList.Add("ZX_Skill/Effect/Skill_6008_Hit");//HIT_27        6008
        hitGoList.Add("ZX_Skill/Effect/DeathEffect");//HIT_28        6008
        hitGoList.Add("ZX_Skill/Effect/Skill_6001_Hit");//HIT_29        6001
        hitGoList.Add("ZX_Skill/Effect/Skill_4001_Hit");//HIT_30        4001
        hitGoList.Add("ZX_Skill/Effect/Skill_1004_Hit");//HIT_31        1004
        hitGoList.Add("ZX_Skill/Effect/Skill_2008_Hit");//HIT_32        2008
        hitGoList.Add("ZX_Skill/Effect/Skill_4008_Hit");//HIT_33        4008
        hitGoList.Add("ZX_Skill/Effect/Deceleration_Effect");//HIT_34        DecelerationEffect    减速
        hitGoList.Add("ZX_Skill/Effect/Silent_Effect");//HIT_35        SilentEffect    沉默




        #endregion

        // Preloading runs as a coroutine so that instantiation is spread over frames instead of
        // blocking Start.
        StartCoroutine(InitWeaponOnStart());

    }

    IEnumerator InitWeaponOnStart()
    {
        DebugGame.LogError(System.DateTime.Now.ToString("yyyyMMddHHmmss") + ":开始加载武器池!");
        yield return new WaitForSeconds(1.0f);

        // The outer loop runs per copy and the inner loop per type, so each pass adds one object
        // to every pool. The 0.01-second wait after each instance spreads the work, so 30 objects
        // take at least 0.3 seconds after the first pause.
        for (int j = 0; j < initWeaponPoolCount; j++)
        {
            for (int i = 0; i < (int)AttackPoolType.MAX; i++)
            {
                if (attackGoList[i] == null)
                {
                    DebugGame.LogError("AttackPoolType预制体为空！" + "ID=" + i);
                }
                else
                {
                    // Each preloaded object is parented under poolObjStay_T and disabled at once,
                    // matching what the Recycle methods do, except that it keeps the prefab's
                    // scale.
                    Transform tempT = (Instantiate(Resources.Load(attackGoList[i]), Vector3.zero, Quaternion.identity, poolObjStay_T) as GameObject).transform;
                    tempT.gameObject.SetActive(false);
                    AttackPoolDic[(AttackPoolType)i].Enqueue(tempT);
                    yield return new WaitForSeconds(0.01f);
                }
            }
        }
        for (int j = 0; j < initWeaponPoolCount; j++)
        {
            for (int i = 0; i < (int)WeaponPoolType.MAX; i++)
            {
                if (weaponGoList[i] == null)
                {
                    DebugGame.LogError("WeaponPoolType预制体为空！" + "ID=" + i);
                }
                else
                {
                    Transform tempT = (Instantiate(Resources.Load(weaponGoList[i]), Vector3.zero, Quaternion.identity, poolObjStay_T) as GameObject).transform;
                    tempT.gameObject.SetActive(false);
                    WeaponPoolDic[(WeaponPoolType)i].Enqueue(tempT);
                    yield return new WaitForSeconds(0.01f);
                }

            }
        }

        for (int j = 0; j < initWeaponPoolCount; j++)
        {
            for (int i = 0; i < (int)HitPoolType.MAX; i++)
            {
                if (hitGoList[i] == null)
                {
                    DebugGame.LogError("HitPoolType预制体为空！" + "ID=" + (HitPoolType)i);
                }
                else
                {
                    Transform tempT = (Instantiate(Resources.Load(hitGoList[i]), Vector3.zero, Quaternion.identity, poolObjStay_T) as GameObject).transform;
                    tempT.gameObject.SetActive(false);
                    HitPoolDic[(HitPoolType)i].Enqueue(tempT);
                    yield return new WaitForSeconds(0.01f);
                }

            }
        }
        _isLoad = true;
        // StartGuidTask runs only when MyIOPhotonListener has IsOpenGuid on and the logged-in user
        // record exists with IsOpenGuid equal to 1.
        if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo != null && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
        {
            BaseMgrSingleton<MgrGuid>.Instance.StartGuidTask();
        }
        DebugGame.LogError(System.DateTime.Now.ToString("yyyyMMddHHmmss") + ":完成加载武器池!");
    }

    /// <summary>
    /// Takes the oldest queued object, or instantiates a new one when the queue is empty, so a pool
    /// never runs dry but can grow. Scale is not reset here, so a recycled object comes back with
    /// zero scale and callers set it themselves.
    /// </summary>
    public GameObject GetGO(WeaponPoolType pType)
    {
        GameObject go = null;
        if (WeaponPoolDic[pType].Count > 0)
            go = WeaponPoolDic[pType].Dequeue().gameObject;
        else
            go = Instantiate(Resources.Load(weaponGoList[(int)pType]) as GameObject, Vector3.zero, Quaternion.identity, poolObjStay_T);

        // The PoolTick is added on first use, and its selfType is always overwritten, so the tick
        // carries the type this object was taken for.
        if (go.GetComponent<PoolTick>() != null)
            go.GetComponent<PoolTick>().selfType = pType;
        else
            go.AddComponent<PoolTick>().selfType = pType;
        // Born runs before SetActive, while an object taken from the queue is still inactive.
        go.GetComponent<PoolTick>().Born();
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Uses the same take-or-create rule as GetGO, for hit effects carrying a HitPoolTick.
    /// </summary>
    public GameObject GetHitGO(HitPoolType pType)
    {
        GameObject go = null;
        if (HitPoolDic[pType].Count > 0)
            go = HitPoolDic[pType].Dequeue().gameObject;
        else
            go = Instantiate(Resources.Load(hitGoList[(int)pType]) as GameObject, Vector3.zero, Quaternion.identity, poolObjStay_T);

        if (go.GetComponent<HitPoolTick>() != null)
            go.GetComponent<HitPoolTick>().selfType = pType;
        else
            go.AddComponent<HitPoolTick>().selfType = pType;
        go.GetComponent<HitPoolTick>().Born();
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Uses the same take-or-create rule as GetGO, for attack effects carrying an AttackPoolTick.
    /// </summary>
    public GameObject GetAttackGO(AttackPoolType pType)
    {
        GameObject go = null;
        if (AttackPoolDic[pType].Count > 0)
            go = AttackPoolDic[pType].Dequeue().gameObject;
        else
            go = Instantiate(Resources.Load(attackGoList[(int)pType]) as GameObject, Vector3.zero, Quaternion.identity, poolObjStay_T);

        if (go.GetComponent<AttackPoolTick>() != null)
            go.GetComponent<AttackPoolTick>().selfType = pType;
        else
            go.AddComponent<AttackPoolTick>().selfType = pType;
        go.GetComponent<AttackPoolTick>().Born();
        go.SetActive(true);
        return go;
    }


    #region 对象池函数

    /// <summary>
    /// Zero scale and origin position hide the object. It is then reparented under poolObjStay_T,
    /// disabled and queued under the type passed in, which the caller must match to the object's
    /// prefab.
    /// </summary>
    public void RecycleAttackGO(AttackPoolType pType, Transform t)
    {
        t.localScale = Vector3.zero;
        t.position = Vector3.zero;
        t.SetParent(poolObjStay_T);
        t.gameObject.SetActive(false);
        // Recycling the same object twice without taking it out in between queues it twice.
        AttackPoolDic[pType].Enqueue(t);
    }
    /// <summary>
    /// Runs the same reset-and-queue steps as RecycleAttackGO, for weapon objects.
    /// </summary>
    public void RecycleGO(WeaponPoolType pType, Transform t)
    {
        t.localScale = Vector3.zero;
        t.position = Vector3.zero;
        t.SetParent(poolObjStay_T);
        t.gameObject.SetActive(false);
        WeaponPoolDic[pType].Enqueue(t);
    }

    /// <summary>
    /// Runs the same reset-and-queue steps as RecycleAttackGO, for hit effects.
    /// </summary>
    public void RecycleHitGO(HitPoolType pType, Transform t)
    {
        t.localScale = Vector3.zero;
        t.position = Vector3.zero;
        t.SetParent(poolObjStay_T);
        t.gameObject.SetActive(false);
        HitPoolDic[pType].Enqueue(t);
    }
    #endregion


}
