/*
 * Holds the match scene's player records and helper behaviours, with RoomDataGuiShow as the hub.
 * Its singleton reads each player's starting JSON record from the Photon room properties in Start.
 * It keeps a player-ID keyed map filled by AddPlayer, and other scripts look players up through
 * it. Grass triggers set each player's area number, and RefreshHidePlayerInArea and
 * SearchSystem.GetTarget compare those numbers so enemies in another grass area are hidden and not
 * aimed at. On a death, AddScoreToPlayer RPCs go through LaunchManager to the dead player's owner
 * and to every damager except the killer, with ownerless players routed to the master client.
 * PoolTick counts down pooled skill objects and hands them back to WeaponPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家信息记录类
/// </summary>
[System.Serializable]
public class MyGamePlayer
{
    /// <summary>
    /// 对应玩家英雄id
    /// </summary>
    public int HeroId;
    /// <summary>
    /// 模型预加载
    /// </summary>
    public GameObject HeroPrefab;
}

/// <summary>
/// 技能效果配置表里，技能参数描述数据类
/// </summary>
[System.Serializable]
public class SkillEffect
{
    /// <summary>
    /// 附加效果类型，为后续配置表内描述提供的类型
    /// 添加新技能效果类型后，该变量枚举类型应变更为通过string自动解析的枚举，勿动
    /// </summary>
    [Tooltip("技能附加效果类型，选择对应类型时其他类型参数不生效")]
    public SkillEffectType effectType;
    /// <summary>
    /// 施加效果数量 正数为回复或buff 负数为扣除或者debuff
    /// </summary>
    public float effectValue;
    /// <summary>
    /// 施加效果次数
    /// </summary>
    public int effectCount;
    /// <summary>
    /// 施加效果间隔时间
    /// </summary>
    public float effectInterval;
    /// <summary>
    ///  效果持续时间
    /// </summary>
    public float effectTime;
}


/// <summary>
/// 玩家 3D UI  显示控制
/// </summary>
public class PlayerUIMono : BaseMono
{
    /// <summary>
    /// 3D  UI 挂点
    /// </summary>
    public Transform player3DUI_Transform;

    /// <summary>
    /// 玩家昵称 TXT
    /// </summary>
    public TextMesh playerNameText;
    /// <summary>
    /// 玩家状态 TXT
    /// </summary>
    public TextMesh playerStateText;
    /// <summary>
    /// 玩家等级信息 TXT
    /// </summary>
    public TextMesh playerLevelText;

    /// <summary>
    /// 玩家头上血条 UI
    /// </summary>
    public SpriteRenderer playerHealthSprite;
    /// <summary>
    /// 玩家头上经验条 UI
    /// </summary>
    public SpriteRenderer playerExpSprite;

    //原始多数初始获取
    Vector3 playerHealthSpriteStartPos_V3;

    /// <summary>
    /// Rest position of the exp sprite, captured by Init.
    /// </summary>
    Vector3 playerExpSpriteStartPos_V3;

    /// <summary>
    /// Full health bar width captured by Init, so Init must run before SetHealth, or the bar is
    /// drawn at zero width.
    /// </summary>
    float playerHealthSpriteMaxWidth_F;

    /// <summary>
    /// Holds the exp bar's full height (size.y), because the exp bar fills along y rather than x.
    /// </summary>
    float playerExpSpriteMaxHeight_F;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        //初始数据
        playerHealthSpriteMaxWidth_F = playerHealthSprite.size.x;
        // The exp bar grows vertically, so its maximum is read from size.y.
        playerExpSpriteMaxHeight_F = playerExpSprite.size.y;

        // Starts the exp bar empty; it stays at zero height until SetExp is called.
        playerExpSprite.size = new Vector2(playerExpSprite.size.x, 0f);


        // Rest positions are stored once so the shift applied in SetHealth is always measured from
        // the original layout instead of adding up across calls.
        playerHealthSpriteStartPos_V3 = playerHealthSprite.transform.localPosition;
        playerExpSpriteStartPos_V3 = playerExpSprite.transform.localPosition;
    }

    /// <summary>
    /// 设置玩家头顶血量信息
    /// </summary>
    /// <param name="rate">0~1</param>
    public void SetHealth(float rate)
    {
        // Width scales linearly with rate. Rate is not clamped, so for example 1.5 draws a bar
        // wider than full.
        playerHealthSprite.size = new Vector2(playerHealthSpriteMaxWidth_F * rate, playerHealthSprite.size.y);
        // With a centred pivot this keeps the left edge fixed. For example, a max width of 2 and a
        // rate of 0.5 give width 1 and an x offset of -0.5, so the bar spans -1 to 0 instead of -1
        // to 1.
        playerHealthSprite.transform.localPosition = playerHealthSpriteStartPos_V3 + new Vector3(playerHealthSpriteMaxWidth_F * 0.5f * (rate - 1f), 0f, 0f);
    }

    /// <summary>
    /// 设置头顶经验信息（等级）
    /// </summary>
    /// <param name="rate">0~1</param>
    public void SetExp(float rate)
    {
        // Only the height changes; the exp sprite keeps its width.
        playerExpSprite.size = new Vector2(playerExpSprite.size.x, playerExpSpriteMaxHeight_F * rate);
        // Puts the exp sprite back at its stored rest position on every call.
        playerExpSprite.transform.localPosition = playerExpSpriteStartPos_V3 + new Vector3(0f, 0f, 0f);
    }

}


/// <summary>
/// 小技能销毁控件（通过向PP内传入时间倒数销毁）
/// </summary>
public class PoolTick : MonoBehaviour
{
    /// <summary>
    /// 技能类型
    /// </summary>
    public WeaponPoolType selfType;

    /// <summary>
    /// True between Born and recycling. Update counts down only while this is set, so an object
    /// that is never Born never expires by itself.
    /// </summary>
    bool isliving;

    //绑定的BS 在ondestory 时置null
    SkillSystem selfBS;

    //销毁时的回调
    System.Action delegateOnDestroy;

    /// <summary>
    /// A very long default countdown, so an object that gets no time from DestorySelf effectively
    /// lasts until it is recycled some other way.
    /// </summary>
    float destroyTime = 360000f;

    /// <summary>
    /// ipc 组件自动加载PP组件后 同步通过该方法修改销毁时间
    /// </summary>
    /// <param name="s"></param>
    public void DestorySelf(float s = 0f)
    {
        // Zero or a negative value recycles at once. A positive value only replaces the countdown,
        // which Update then runs down once Born has been called.
        if (s <= 0f)
        {
            // Clearing the skill's fromPC link here means this immediate path never sends the
            // DestroyBullet call that Update makes on expiry.
            if (selfBS != null)
            {
                selfBS.fromPC = null;
                selfBS = null;
            }
            // Cleared before recycling so Update cannot hand the same transform back to the pool a
            // second time.
            isliving = false;

            WeaponPool.instance.RecycleGO(selfType, this.transform);
        }
        else
        {
            // Only replaces the time left. For example, DestorySelf(2f) recycles after about two
            // seconds of scaled frame time, provided the object is living.
            destroyTime = s;
        }

    }

    /// <summary>
    /// Must be called when the object is taken from the pool; without it Update never counts down.
    /// It also restores the long default countdown, so a reused object does not keep the spent time
    /// of its last use.
    /// </summary>
    public void Born()
    {
        isliving = true;
        destroyTime = 360000f;
    }


    /// <summary>
    /// Binds the SkillSystem whose fromPC, skillID and tempID are used on expiry to send
    /// DestroyBullet.
    /// </summary>
    public void SetSelfBS(SkillSystem bs)
    {
        selfBS = bs;
    }

    /// <summary>
    /// 设置销毁时的回调方法
    /// </summary>
    /// <param name="a"></param>
    public void SetDelegate(System.Action a)
    {
        // Only one callback is kept, so a later call replaces an earlier one. OnDisable clears it,
        // so it must be set again after each reuse.
        delegateOnDestroy = a;
    }



    // Update is called once per frame
    void Update()
    {
        if (isliving)
        {
            // The countdown uses scaled deltaTime, so it stops while timeScale is 0.
            destroyTime -= Time.deltaTime;

            if (destroyTime < 0f)
            {
                // The callback runs first, before the skill link is cleared and the object goes
                // back to the pool.
                if (delegateOnDestroy != null)
                {
                    delegateOnDestroy();
                }

                if (selfBS != null)
                {
                    // Only a skill that still has its source player reports DestroyBullet with its
                    // skill and temp IDs; otherwise the expiry is only logged.
                    if (selfBS.fromPC != null)
                    {
                        selfBS.fromPC.DestroyBullet(selfBS.skillID, selfBS.tempID);
                    }
                    else
                    {
                        DebugGame.Log("处理未做同步回收的技能");
                    }

                    // Both links are dropped so a reused pooled object does not point at the old
                    // skill.
                    selfBS.fromPC = null;
                    selfBS = null;
                }


                isliving = false;
                WeaponPool.instance.RecycleGO(selfType, this.transform);

            }
        }

    }


    /// <summary>
    /// Dropping the callback on disable means a later reuse starts with no callback until
    /// SetDelegate is called again.
    /// </summary>
    void OnDisable()
    {
        delegateOnDestroy = null;
    }
}


/// <summary>
/// Scene singleton that keeps the per-match player registry, fills the rank board, sends death and
/// assist scoring RPCs and answers player lookups for other scripts.
/// </summary>
public class RoomDataGuiShow : Photon.MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts reach.
    /// </summary>
    public static RoomDataGuiShow instance;
    public GUIStyle textStyle;
    public GUIStyle deathMsgStyle;

    /// <summary>
    /// Set by OnDeath and cleared by OnReborn.
    /// </summary>
    bool onDeath = false;
    bool showDeathMsg;

    /// <summary>
    /// 所有玩家信息列表
    /// key-玩家object.id  value-PlayPrivateData(不是photonViewID)
    /// </summary>
    Dictionary<int, PlayPrivateData> allPlayer_Dic = new Dictionary<int, PlayPrivateData>();

    /// <summary>
    /// 初始化状态下所有玩家列表
    /// key-玩家object.id  value-PlayPrivateData(不是photonViewID)
    /// </summary>
    Dictionary<int, PlayPrivateData> allInitPlayer_Dic = new Dictionary<int, PlayPrivateData>();

    void Awake()
    {

        instance = this;
    }

    void Start()
    {
        //初始化读取Json
        ExitGames.Client.Photon.Hashtable ht = PhotonNetwork.room.CustomProperties;
        // Room custom properties hold one JSON player record per numeric key. Keys that do not
        // parse as int are skipped, and null values are only logged.
        foreach (System.Collections.DictionaryEntry de in ht)
        {
            int playerKey = 0;
            if (int.TryParse(de.Key.ToString(), out playerKey))
            {
                if (de.Value != null)
                {
                    string playerValue = de.Value.ToString();
                    DebugGame.Log("获取到房间初始化列表数据：\n" + playerValue);

                    // Parsed records go only into allInitPlayer_Dic. allPlayer_Dic fills later
                    // through AddPlayer, and RefreshShowData merges the two.
                    JsonValue ppJson = JsonUtility.ToObjectFromJS(playerValue);
                    PlayPrivateData newpp = new PlayPrivateData(ppJson);
                    allInitPlayer_Dic.Add(playerKey, newpp);

                    // Robots found in the initial list are registered with LaunchManager by
                    // PlayerID.
                    if (newpp.isRobot)
                    {
                        LaunchManager.instance.RobotIDs.Add(newpp.PlayerID);
                    }
                }
                else
                {
                    DebugGame.Log("获取到房间初始化列表数据为空：" + playerKey);
                }

            }
        }

        //mono里算的多  gui里省事算的少
        textStyle.fontSize = (int)(textStyle.fontSize * (Screen.height / 1080f));
        // Font sizes scale with screen height against 1080; for example, size 30 on a
        // 720-pixel-high screen becomes 20. Start runs once, so the scaling is not applied twice.
        deathMsgStyle.fontSize = (int)(deathMsgStyle.fontSize * (Screen.height / 1080f));

        // Only the master client starts creation, and only after the initial list has been read.
        if (PhotonNetwork.isMasterClient)
        {
            MyGameManager.Instance.BeginCreate();
        }
    }

    void OnPhotonCustomRoomPropertiesChanged(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
    {
    }


    void OnScoreChanged(int id, int[] scoreArray)
    {
        // Only logs; scoreArray must hold at least three entries or the indexing throws.
        DebugGame.Log("玩家ID: 分数:" + scoreArray[0] + "|" + scoreArray[1] + "|" + scoreArray[2] + "|");

    }

    /// <summary>
    /// 更新显示列表的分数
    /// </summary>
    public void RefreshShowData()
    {
        // Live players sorted by PlayerScore, highest first.
        List<PlayPrivateData> allPlayerSortedList = getSortedPlayPrivateDataList();

        // Dedupes by PlayerID so each player takes one row even if a record appears twice.
        Dictionary<int, PlayPrivateData> shownPlayers = new Dictionary<int, PlayPrivateData>();
        foreach (PlayPrivateData tmpppd in allPlayerSortedList)
        {
            if (!shownPlayers.ContainsKey(tmpppd.PlayerID))
            {

                shownPlayers.Add(tmpppd.PlayerID, tmpppd);
            }
        }

        // Players from the room's initial list that have no live record are appended after the
        // sorted live players, so they rank last whatever their stored score.
        if (shownPlayers.Count < allInitPlayer_Dic.Count)
        {
            foreach (KeyValuePair<int, PlayPrivateData> kvp in allInitPlayer_Dic)
            {
                if (!shownPlayers.ContainsKey(kvp.Key))
                {
                    shownPlayers.Add(kvp.Key, kvp.Value);
                    allPlayerSortedList.Add(kvp.Value);

                }
            }


        }


        // Stays -1 when the local user is not in the list.
        int roomTeamID = -1;
        if (shownPlayers.ContainsKey(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id))
        {
            roomTeamID = shownPlayers[BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id].TeamID;
        }

        // Rows come from rankItemList by index, so it must have at least as many items as there
        // are players, or the lookup throws.
        for (int i = 0; i < allPlayerSortedList.Count; i++)
        {
            WndPlayerRankMono wndInfo = MyGameManager.Instance.rankItemList[i];
            int rank = (i + 1);
            PlayPrivateData item = allPlayerSortedList[i];

            CommonFunction.SetText(wndInfo.playerNameTxt, item.NickName);
            CommonFunction.SetText(wndInfo.playerExpTxt, item.PlayerScore.ToString());

            // The local player's row also fills the separate self panel and the three counters,
            // taken from ScoreArray slots 0, 1 and 2.
            if (item.PlayerID == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
            {
                CommonFunction.SetText(MyGameManager.Instance.rankItemSelf.playerRankTxt, rank.ToString());
                CommonFunction.SetText(MyGameManager.Instance.rankItemSelf.playerNameTxt, item.NickName);
                CommonFunction.SetText(MyGameManager.Instance.rankItemSelf.playerExpTxt, item.PlayerScore.ToString());

                //此界面的击杀是通过 playerscore分数区分。所以这样写
                CommonFunction.SetText(MyGameManager.Instance.skillNum, item.ScoreArray[0].ToString());
                CommonFunction.SetText(MyGameManager.Instance.beSkillNum, item.ScoreArray[1].ToString());
                CommonFunction.SetText(MyGameManager.Instance.assistNum, item.ScoreArray[2].ToString());
            }

            // Rows of the local player's team get a fixed highlight colour and the rest get white.
            // Colours are set on every refresh because the row objects are reused.
            if (roomTeamID == item.TeamID)
            {
                wndInfo.playerRankTxt.color = BaseMgrSingleton<MgrTeam>.Instance.HexToColor("5EEE3CFF");
                wndInfo.playerNameTxt.color = BaseMgrSingleton<MgrTeam>.Instance.HexToColor("5EEE3CFF");
                wndInfo.playerExpTxt.color = BaseMgrSingleton<MgrTeam>.Instance.HexToColor("5EEE3CFF");
            }
            else
            {
                wndInfo.playerRankTxt.color = Color.white;
                wndInfo.playerNameTxt.color = Color.white;
                wndInfo.playerExpTxt.color = Color.white;
            }

            CommonFunction.SetObjActive(wndInfo.gameObject, true);
            // The self panel is switched on inside the loop, so it stays hidden when the list is
            // empty.
            CommonFunction.SetObjActive(MyGameManager.Instance.rankItemSelf.gameObject, true);
        }
    }

    /// <summary>
    /// 添加玩家数据
    /// </summary>
    /// <param name="pc">玩家</param>
    public void AddPlayer(PlayerCtrl pc, bool needRefreshRoomData = false)
    {
        DebugGame.Log("添加玩家" + pc.ppData.NickName);

        // An existing entry is replaced, so re-adding a controller updates the record without a
        // duplicate-key error.
        if (!allPlayer_Dic.ContainsKey(pc.PlayerID))
        {
            allPlayer_Dic.Add(pc.PlayerID, pc.ppData);
        }
        else
        {
            allPlayer_Dic[pc.PlayerID] = pc.ppData;
        }

        // The manager is told first, then the board is refreshed, and then hero and skill IDs are
        // re-read from the master's table.
        MyGameManager.Instance.OnAddPlayer(pc);
        RefreshShowData();

        RefreshPPDataSkillID();
    }

    /// <summary>
    /// 删除玩家数据
    /// </summary>
    /// <param name="v_id">玩家id</param>
    public void RemovePlayer(int v_id)
    {
        // The entry stays in the map and is only marked disconnected, so it keeps its rank row.
        // Its JSON is written back to the room properties under the same ID.
        if (allPlayer_Dic.ContainsKey(v_id))
        {
            allPlayer_Dic[v_id].isConnected = false;
            string tmpppdJson = JsonUtility.ToStringForJS(allPlayer_Dic[v_id].ToJson());
            RoomDataExtensions.SetJson(PhotonNetwork.room, v_id, tmpppdJson);
            DebugGame.Log("<Color=Cyan>存储房间Json数据：</Color>\n" + tmpppdJson);

        }
        RefreshShowData();
    }

    public void OnDeath(int deadID)
    {
        // The death point is sent to whoever owns the dead player's view.
        PhotonPlayer deadOwner = GetPlayerCtrl(deadID).photonView.owner;

        if (deadOwner != null)
        {
            // The three-int array follows the slot order of ScoreArray; here slot 1 is set, with
            // the robot flag false.
            LaunchManager.instance.photonView.RPC("AddScoreToPlayer", deadOwner, new int[] { 0, 1, 0 }, false, deadID);
        }
        else
        {
            DebugGame.LogError("添加分数时无法获取到对应玩家，请检查deadID=" + deadID);
        }

        // Damagers are ordered by damage dealt, highest first.
        List<int> damageList = getSortedDamegeList(allPlayer_Dic[deadID].DamageList);

        int wasKilledbyID = allPlayer_Dic[deadID].wasKilledby_ID;

        for (int i = 0; i < damageList.Count; i++)
        {
            // The killer and unknown IDs are skipped, so only other damagers get an assist. For
            // example, damage {A:50, B:30, C:10} with A as killer sends slot-2 points to B and
            // then C.
            if (allPlayer_Dic.ContainsKey(damageList[i]) && damageList[i] != wasKilledbyID)
            {
                PlayerCtrl assistPlayer = GetPlayerCtrl(damageList[i]);

                if (assistPlayer == null)
                {
                    DebugGame.LogError("添加分数时无法获取到对应玩家，请检查AssistID=" + damageList[i]);
                    continue;
                }

                PhotonPlayer assistOwner = assistPlayer.photonView.owner;

                // A damager whose view has no owner cannot be targeted directly, so the RPC goes
                // to the master client instead.
                if (assistOwner != null)
                {
                    LaunchManager.instance.photonView.RPC("AddScoreToPlayer", assistOwner, new int[] { 0, 0, 1 }, assistPlayer.isRobot, damageList[i]);
                }
                else
                {
                    //机器人自己不会回调 让系统人来处理
                    LaunchManager.instance.photonView.RPC("AddScoreToPlayer", PhotonTargets.MasterClient, new int[] { 0, 0, 1 }, assistPlayer.isRobot, damageList[i]);
                }
            }
        }

        onDeath = true;
    }

    /// <summary>
    /// 机器人专用死亡方法
    /// </summary>
    /// <param name="deadID"></param>
    public void OnRobotDeath(int deadID)
    {
        // Unlike OnDeath, this checks for a missing controller and sends the point to the master
        // client when the robot's view has no owner. The robot flag is always true.
        PlayerCtrl deadPlayer = GetPlayerCtrl(deadID);

        if (deadPlayer != null)
        {
            PhotonPlayer deadOwner = deadPlayer.photonView.owner;

            if (deadOwner != null)
            {
                LaunchManager.instance.photonView.RPC("AddScoreToPlayer", deadOwner, new int[] { 0, 1, 0 }, true, deadID);
            }
            else
            {
                //机器人自己不会回调 让系统人来处理
                LaunchManager.instance.photonView.RPC("AddScoreToPlayer", PhotonTargets.MasterClient, new int[] { 0, 1, 0 }, true, deadID);
            }
        }
        else
        {
            DebugGame.LogError("添加分数时无法获取到对应玩家，请检查deadID=" + deadID);
        }

        // Assist handling matches OnDeath, but this method does not set onDeath.
        List<int> damageList = getSortedDamegeList(allPlayer_Dic[deadID].DamageList);

        int wasKilledbyID = allPlayer_Dic[deadID].wasKilledby_ID;

        for (int i = 0; i < damageList.Count; i++)
        {
            if (allPlayer_Dic.ContainsKey(damageList[i]) && damageList[i] != wasKilledbyID)
            {
                PlayerCtrl assistPlayer = GetPlayerCtrl(damageList[i]);

                if (assistPlayer == null)
                {
                    DebugGame.LogError("添加分数时无法获取到对应玩家，请检查AssistID=" + damageList[i]);
                    continue;
                }

                PhotonPlayer assistOwner = assistPlayer.photonView.owner;

                if (assistOwner != null)
                {
                    LaunchManager.instance.photonView.RPC("AddScoreToPlayer", assistOwner, new int[] { 0, 0, 1 }, assistPlayer.isRobot, damageList[i]);
                }
                else
                {
                    //机器人自己不会回调 让系统人来处理
                    LaunchManager.instance.photonView.RPC("AddScoreToPlayer", PhotonTargets.MasterClient, new int[] { 0, 0, 1 }, assistPlayer.isRobot, damageList[i]);

                }

            }
        }
    }


    public void OnReborn()
    {
        onDeath = false;
        showDeathMsg = false;
    }

    /// <summary>
    /// Insertion sort by damage, descending: each ID goes before the first entry with strictly less
    /// damage. An empty map gives an empty list.
    /// </summary>
    public List<int> getSortedDamegeList(Dictionary<int, int> damagelist)
    {
        List<int> tmplist = new List<int>();
        int damage = 0;
        int listedDamage = 0;
        int i;

        foreach (int id in damagelist.Keys)
        {
            damage = damagelist[id];

            for (i = 0; i < tmplist.Count; i++)
            {
                listedDamage = damagelist[tmplist[i]];

                // Strict greater-than keeps ties in dictionary enumeration order. For example,
                // damage 30, 50, 30 for IDs 1, 2, 3 gives [2, 1, 3].
                if (damage > listedDamage)
                {
                    break;
                }
            }

            tmplist.Insert(i, id);

        }

        return tmplist;

    }

    /// <summary>
    /// Insertion sort over allPlayer_Dic, where _judge(a, b) true puts a before b. Null records are
    /// skipped.
    /// </summary>
    public List<PlayPrivateData> getSortedList(System.Func<PlayPrivateData, PlayPrivateData, bool> _judge)
    {
        List<PlayPrivateData> sortedList = new List<PlayPrivateData>();
        PlayPrivateData nowPPD = null;
        PlayPrivateData aPPD = null;
        int i = 0;

        foreach (int id in allPlayer_Dic.Keys)
        {
            nowPPD = allPlayer_Dic[id];
            if (nowPPD == null)
            {
                continue;
            }

            //如果插入后，当前值大于当前比较目标，则不进行循环（实现类似于while的操作）
            for (i = 0; i < sortedList.Count; i++)
            {
                aPPD = sortedList[i];

                if (aPPD == null)
                {
                    continue;
                }

                // Stops at the first entry the new record beats, so equal records stay in
                // enumeration order.
                if (_judge(nowPPD, aPPD))
                {
                    break;
                }

            }

            // When nothing is beaten, i equals Count and the record is appended.
            sortedList.Insert(i, nowPPD);
        }

        return sortedList;
    }

    public List<PlayPrivateData> getSortedPlayPrivateDataList()
    {
        List<PlayPrivateData> sortedList = new List<PlayPrivateData>();

        sortedList = getSortedList((_preInfo, _judgeInfo) =>
        {
            // Strictly higher PlayerScore ranks first; equal scores keep map order.
            if (_preInfo.PlayerScore > _judgeInfo.PlayerScore)
            {
                return true;
            }
            return false;
        });

        return sortedList;
    }

    /// <summary>
    /// 刷新草丛玩家显隐（自己地草丛，那么敌方玩家看不到）
    /// </summary>
    public void RefreshHidePlayerInArea()
    {
        DebugGame.Log("<Color=Cyan>草丛刷新玩家显示</Color>");
        //关闭显示同阵营外隐身玩家&同草丛内隐身玩家

        foreach (int v_id in allPlayer_Dic.Keys)
        {
            // Entries without a controller are skipped.
            if (allPlayer_Dic[v_id].playerCtrl != null)
            {
                PlayerCtrl tmppc = allPlayer_Dic[v_id].playerCtrl;

                // Only enemies with IsInvisible unset are handled; teammates and invisible players
                // are left as they are.
                if (!tmppc.IsInvisible && tmppc.SideID != PlayerCtrl.LocalPlayerInstance.SideID)
                {
                    //不在草丛的玩家不被该草丛影响
                    if (tmppc.AreaNumber == PlayerCtrl.LocalPlayerInstance.AreaNumber)
                    {
                        // Enemy in the same grass area as the local player (area above 0): shown,
                        // and PlayerInvisibleShow(true, true) is called. Both outside grass (area
                        // 0): simply shown.
                        if (tmppc.AreaNumber > 0)
                        {
                            DebugGame.Log("xxxxxxxxxxxxxxxxxxxxx44");
                            tmppc.HideBody(false);
                            tmppc.PlayerInvisibleShow(true, true);
                        }
                        else
                        {
                            DebugGame.Log("xxxxxxxxxxxxxxxxxxxxx55");

                            tmppc.HideBody(false);
                        }
                    }
                    else if (tmppc.AreaNumber > 0)
                    {
                        // Enemy inside a different grass area: hidden from the local view.
                        DebugGame.Log("xxxxxxxxxxxxxxxxxxxxx33");

                        tmppc.HideBody(true);
                    }
                    else
                    {
                        // Enemy outside grass while the local player is in grass: shown.
                        tmppc.HideBody(false);
                    }


                }
            }
        }
    }
    public Transform GetPlayerTransform(int playerID)
    {
        Transform tmpt = null;

        // IDs of zero or below return null. GetPlayerCtrl rejects only negative IDs, so ID 0 can
        // resolve there but not here.
        if (playerID <= 0)
        {
            return null;
        }

        if (allPlayer_Dic.ContainsKey(playerID))
        {
            if (allPlayer_Dic[playerID].playerCtrl != null)
            {
                tmpt = allPlayer_Dic[playerID].playerCtrl.transform;
            }
        }
        return tmpt;
    }

    public PlayerCtrl GetPlayerCtrl(int playerID)
    {
        PlayerCtrl tmppc = null;


        if (playerID < 0)
        {
            return null;
        }

        if (allPlayer_Dic.ContainsKey(playerID))
        {
            if (allPlayer_Dic[playerID].playerCtrl != null)
            {
                tmppc = allPlayer_Dic[playerID].playerCtrl;
            }
        }
        return tmppc;
    }


    /// <summary>
    /// A teamId of -1 returns every player. SideID is read before the -1 test, so every entry needs
    /// a controller.
    /// </summary>
    public List<PlayerCtrl> GetTeamPlayerCtrl(int teamId)
    {
        List<PlayerCtrl> tmplist = new List<PlayerCtrl>();

        foreach (KeyValuePair<int, PlayPrivateData> v_item in allPlayer_Dic)
        {
            if (v_item.Value.playerCtrl.SideID == teamId || teamId == -1)
            {
                tmplist.Add(v_item.Value.playerCtrl);
            }

        }return tmplist;
    }

    /// <summary>
    /// The master's table maps a player ID to an '@'-joined string: hero ID first, then skill IDs.
    /// For example, "12@3@4" gives HeroID 12 and skills 3 and 4.
    /// </summary>
    public void RefreshPPDataSkillID()
    {
        Dictionary<int, string> masterSkill = LaunchManager.instance.masterSkillAndHeroID_Dic;

        foreach (int id in allPlayer_Dic.Keys)
        {
            if (masterSkill.ContainsKey(id))
            {
                string[] t_sArray = masterSkill[id].Split('@');

                // int.Parse throws if a part is not numeric.
                allPlayer_Dic[id].HeroID = int.Parse(t_sArray[0]);

                for (int i = 1; i < t_sArray.Length; i++)
                {
                    int t_skillid = int.Parse(t_sArray[i]);

                    // Skills are only added, never removed, and duplicates are skipped, so
                    // repeated refreshes leave the list unchanged.
                    if (!allPlayer_Dic[id].SkillIDList.Contains(t_skillid))
                    {
                        allPlayer_Dic[id].SkillIDList.Add(t_skillid);
                    }
                }

            }
        }
    }

    /// <summary>
    /// 接口(用户UI体统)
    /// 该方法需在PlayPrivateData完全同步作为基础  后再使用
    /// </summary>
    /// <returns></returns>
    public List<PlayPrivateData> GetAllPlayerData()
    {
        // A new list is returned, but the records are shared objects, so edits made through them
        // change the registry.
        List<PlayPrivateData> tmplist = new List<PlayPrivateData>();

        foreach (int id in allPlayer_Dic.Keys)
        {
            tmplist.Add(allPlayer_Dic[id]);
        }

        return tmplist;
    }

    /// <summary>
    /// 通过玩家池ID 获取到玩家数据
    /// </summary>
    /// <param name="playerId"></param>
    /// <returns></returns>
    public PlayPrivateData GetPlayerDataByPlayerId(int playerId)
    {
        // Linear scan over the keys; returns null when the ID is absent.
        foreach (int id in allPlayer_Dic.Keys)
        {
            if (id == playerId)
            {
                return allPlayer_Dic[id];
            }
        }

        return null;
    }



    /// <summary>
    /// 获取范围10m内剩余血量最低的友军id
    /// </summary>
    /// <returns></returns>
    public int GetLowBloodPlayerID()
    {
        // 0 means no ally qualified, so callers must treat 0 as none.
        int lowestHealthID = 0;
        int lowestHealth = 9999999;

        foreach (int id in allPlayer_Dic.Keys)
        {

            // Same side as the local player, excluding the local player itself. Every entry needs
            // a controller here.
            if (allPlayer_Dic[id].playerCtrl.SideID == PlayerCtrl.LocalPlayerInstance.SideID && allPlayer_Dic[id].playerCtrl.PlayerID != PlayerCtrl.LocalPlayerInstance.PlayerID)
            {
                // Only allies within 10 units are considered.
                if (Vector3.Distance(allPlayer_Dic[id].playerCtrl.transform.position,
                    PlayerCtrl.LocalPlayerInstance.transform.position) <= 10f)
                {
                    // The lowest positive Health wins, so allies at 0 or below are ignored. On a
                    // tie, the first one found is kept.
                    if (lowestHealth > allPlayer_Dic[id].playerCtrl.Health && allPlayer_Dic[id].playerCtrl.Health > 0)
                    {
                        lowestHealth = allPlayer_Dic[id].playerCtrl.Health;
                        lowestHealthID = id;
                    }
                }
            }
        }

        return lowestHealthID;
    }

    public Transform GetNearOtherTeamPlayerTrans(PlayerCtrl self)
    {
        Transform tmpTrans = null;
        // The starting distance of 1000 caps the search: enemies 1000 units or more away are never
        // returned, and null means none is nearer. Dead enemies are not filtered out.
        float nearestDis = 1000f;

        foreach (int id in allPlayer_Dic.Keys)
        {

            if (allPlayer_Dic[id].playerCtrl != null && allPlayer_Dic[id].playerCtrl.SideID != self.SideID)
            {
                float dis = Vector3.Distance(allPlayer_Dic[id].playerCtrl.transform.position, self.transform.position);

                if (dis < nearestDis)
                {
                    tmpTrans = allPlayer_Dic[id].playerCtrl.transform;
                    nearestDis = dis;
                }
            }
        }

        return tmpTrans;
    }
}


//房间加入者
public class RoomJoiner : MonoBehaviour
{
    public string RoomName
    {
        get;
        set;
    }

    public void Join()
    {
        // RoomName must be set before Join is called.
        PhotonNetwork.JoinRoom(RoomName);
    }
}


/// <summary>
/// AI系统
/// </summary>
public class SearchSystem : MonoBehaviour
{
    /// <summary>
    /// False until BeginSearch. Trigger callbacks and Update do nothing before then, so enemies
    /// already inside are picked up later by OnTriggerStay.
    /// </summary>
    bool needSearch = false;
    //发射源(玩家)
    public PlayerCtrl fromPC;
    //附加指向
    public Transform direction_T;

    //目标
    [HideInInspector]
    public Transform temp_T;

    /// <summary>
    /// Enemies of fromPC currently inside this object's trigger, maintained by the trigger
    /// callbacks.
    /// </summary>
    List<PlayerCtrl> aroundPlayers = new List<PlayerCtrl>();
    int frameCounter = 0;

    void Update()
    {
        if (needSearch)
        {
            frameCounter++;

            // The target is re-picked every 20th frame; between picks the cached temp_T is
            // followed.
            if (frameCounter > 19)
            {
                frameCounter = 0;
                temp_T = GetTarget();
            }


            if (temp_T != null)
            {
                // Height is dropped so the aim turns only horizontally.
                Vector3 tmpv = new Vector3(temp_T.position.x, 0, temp_T.position.z) - new Vector3(direction_T.position.x, 0, direction_T.position.z);
                // Skips LookRotation when target and aim origin share the same x and z, because a
                // zero direction has no rotation.
                if (tmpv != Vector3.zero)
                {
                    // A lerp factor of 0.3 per frame eases the aim toward the target instead of
                    // snapping.
                    direction_T.rotation = Quaternion.Lerp(direction_T.rotation, Quaternion.LookRotation(tmpv), 0.3f);
                }
            }
            else
            {
                // With no target, the aim copies the rotation of the player's model.
                if (!fromPC.playerAni.Equals(null))
                {
                    direction_T.rotation = fromPC.playerAni.transform.rotation;
                }
            }

        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (!needSearch)
        {
            return;
        }
        if (other.gameObject != null && other.tag == "Player")
        {
            PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
            // Only enemies of the source player are tracked, without duplicates.
            if (pc != null && fromPC.SideID != pc.SideID && !aroundPlayers.Contains(pc))
            {
                aroundPlayers.Add(pc);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!needSearch)
        {
            return;
        }
        if (other.gameObject != null && other.tag == "Player")
        {
            PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
            // Repeats the enter check so enemies already inside when searching begins are still
            // added.
            if (pc != null && fromPC.SideID != pc.SideID && !aroundPlayers.Contains(pc))
            {
                aroundPlayers.Add(pc);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!needSearch)
        {
            return;
        }
        if (other.gameObject != null && other.tag == "Player")
        {
            PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
            // Removes enemies that leave the trigger, so GetTarget only scans nearby players.
            if (pc != null && fromPC.SideID != pc.SideID && aroundPlayers.Contains(pc))
            {
                aroundPlayers.Remove(pc);
            }
        }
    }

    /// <summary>
    /// 取得目标
    /// </summary>
    /// <returns>返回会需要的值,若为null,则代表不需要继续处理</returns>
    public Transform GetTarget()
    {
        Transform tmptarget_T = null;
        // Only targets closer than 100 units can be chosen.
        float tDis = 100f;
        for (int i = 0; i < aroundPlayers.Count; i++)
        {
            // Dead and invisible players are skipped, as are null entries left by destroyed
            // players.
            if (aroundPlayers[i] != null && aroundPlayers[i].Health > 0 && !aroundPlayers[i].IsInvisible)
            {
                // A player in grass (area above 0) is targetable only from inside the same area.
                if (aroundPlayers[i].AreaNumber == 0 || aroundPlayers[i].AreaNumber == fromPC.AreaNumber)
                {
                    float dis = Vector3.Distance(fromPC.transform.position, aroundPlayers[i].transform.position);
                    if (dis < tDis)
                    {
                        tDis = dis;
                        tmptarget_T = aroundPlayers[i].transform;
                    }
                }
            }
        }
        return tmptarget_T;

    }

    /// <summary>
    /// Source and aim transform are set before searching is enabled, so Update never runs with them
    /// unset.
    /// </summary>
    public void BeginSearch(PlayerCtrl from, Transform dir_t)
    {
        fromPC = from;
        direction_T = dir_t;
        needSearch = true;
    }

}

/// <summary>
/// 显示帧率
/// </summary>
public class ShowFPS : MonoBehaviour
{
    public static ShowFPS instance;

    public bool isShow = false;

    public GUIStyle showStyle;
    //更新时间
    private float updateInterval = 0.5F;

    //累计帧数
    private int frames = 0;

    //拼接输出
    private string fps;
    //累计时间
    private float accum = 0.0F;

    //剩余时间
    private float timeLeft = 0.0F;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        timeLeft = updateInterval;
    }

    // Update is called once per frame
    void Update()
    {
        timeLeft -= Time.deltaTime;
        // Each frame adds its instantaneous rate scaled by timeScale, so the result is the mean of
        // per-frame rates. For example, frames of 0.02 s and 0.04 s at timeScale 1 add 50 and 25,
        // giving 37.5.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // About every 0.5 seconds the average is formatted to two decimals and the totals reset.
        if (timeLeft <= 0.0)
        {
            fps = (accum / frames).ToString("f2");
            timeLeft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }

    }

    void OnGUI()
    {
    }

}

/// <summary>
/// 草丛系统单草丛掉落信息（草丛掉落Area编号数据）
/// </summary>
public class SingleGrassSystem : MonoBehaviour
{
    MeshRenderer grassMR;
    /// <summary>
    /// Players who enter are given this number. Elsewhere 0 means outside any grass, so grass areas
    /// need a positive number.
    /// </summary>
    public int GrassAreaNumber;

    void Awake()
    {
        grassMR = GetComponent<MeshRenderer>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            PlayerCtrl tmppc = other.GetComponent<PlayerCtrl>();
            // Only the local player's own character fades the grass: to half alpha on enter and
            // back to full on exit.
            if (tmppc.photonView.isMine && tmppc.SideID == PlayerCtrl.LocalPlayerInstance.SideID)
            {
                //fade
                StopCoroutine("GrassColorTween");
                // Stopping by name first ends any running fade, so two fades never fight over
                // alpha. Starting by name is what allows StopCoroutine by name.
                StartCoroutine("GrassColorTween", 0.5f);
            }
            // Every player, local or remote, gets its area updated, which drives hiding and
            // targeting.
            tmppc.PlayerChangeArea(GrassAreaNumber, true);



        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            PlayerCtrl tmppc = other.GetComponent<PlayerCtrl>();
            if (tmppc.photonView.isMine && tmppc.SideID == PlayerCtrl.LocalPlayerInstance.SideID)
            {
                //fade
                StopCoroutine("GrassColorTween");
                StartCoroutine("GrassColorTween", 1f);
            }
            tmppc.PlayerChangeArea(GrassAreaNumber, false);

        }
    }

    IEnumerator GrassColorTween(float targerA)
    {
        // Waits one frame before reading the current alpha.
        yield return null;
        // Reading .material gives this renderer its own material instance, so the fade changes
        // only this grass.
        float tmpA = grassMR.material.GetColor("_Color").a;
        while (tmpA != targerA)
        {
            // Each step closes 15% of the remaining gap. Once within 0.02 it snaps to the target
            // so the exact inequality ends the loop; going from 1 to 0.5 takes about 20 frames.
            tmpA = Mathf.Lerp(tmpA, targerA, 0.15f);
            if (Mathf.Abs(tmpA - targerA) < 0.02f)
            {
                tmpA = targerA;
            }
            // RGB is set to white on every step, and only alpha varies.
            grassMR.material.SetColor("_Color", new Color(1f, 1f, 1f, tmpA));
            yield return new WaitForEndOfFrame();
        }
    }
}
