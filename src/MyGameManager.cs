/*
 * Runs one match scene over Photon. Awake binds the settings toggles to saved preferences, and
 * Start spawns the local hero, starts the game timer and starts a loop that periodically asks
 * every client to add food ("beans"). Bean state lives in two dictionaries keyed by bean ID:
 * positions in AllBeansPosDic and spawned pooled objects in AllBeansObjDic. beanCreateID is the ID
 * counter shared by CreateBeans, the MyManagerAddBeans RPC and the late-join sync in
 * SendBeansDicToNewPlayer and AddLotBeanOnEnterRoom. Robots are built from room JSON, and guide
 * mode, tested by the same two flags throughout, changes spawn points, stops bean creation and
 * drives the guide UI. Leaving fades SubTrans in, then leaves the room, and OnLeftRoom loads the
 * lobby scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Derives from Photon.MonoBehaviour so that photonView is available for the RPCs this class sends
/// and receives.
/// </summary>
public class MyGameManager : Photon.MonoBehaviour
{
    /// <summary>
    /// 游戏管理器单利
    /// </summary>
    public static MyGameManager Instance;

    /// <summary>
    /// 玩家预制件。主角啊主角
    /// </summary>
    [Tooltip("玩家预制件，主角啊主角")]
    public List<MyGamePlayer> playerPrefabList;

    /// <summary>
    /// Read-only alias of Canvas_T, which is also the parent Death gives the death panel.
    /// </summary>
    public Transform MainCanvas
    {
        get { return Canvas_T; }
    }

    /// <summary>
    /// 系统生成对象特效正常存在区域
    /// </summary>
    public Transform EffectStay_T;

    public Transform Canvas_T;

    /// <summary>
    /// 玩家死亡后生成的UI预制体
    /// </summary>
    public GameObject deathPanelPrefab;

    //在地图上获取每个重生点
    /// <summary>
    /// 战斗初期重生点（均匀分布）
    /// </summary>
    public List<Transform> randomRebornPositionList;

    /// <summary>
    /// 队员重生区域(根据队伍ID分组)
    /// </summary>
    public List<RebornPosition> teamRebornPositionList;

    /// <summary>
    /// 队伍指示区域(高低在列)
    /// </summary>
    public List<RebornPosition> teamFlagList;

    /// <summary>
    /// 玩家死亡后生成的UI预制体
    /// </summary>
    private Transform deathPanel_T;

    /// <summary>
    /// 玩家相机
    /// </summary>
    public Transform mainCamera_T;

    /// <summary>
    /// 游戏时间
    /// </summary>
    public Text timeText;

    /// <summary>
    /// 作战和指导对象
    /// </summary>
    public GameObject Obj_CombatUi;

    /// <summary>
    /// 游戏倒计时
    /// </summary>
    public Text countDownText;

    /// <summary>
    /// 击杀数量
    /// </summary>
    public Text skillNum;

    /// <summary>
    /// 被击杀
    /// </summary>
    public Text beSkillNum;

    /// <summary>
    /// 助攻
    /// </summary>
    public Text assistNum;

    /// <summary>
    /// 排行列表
    /// </summary>
    public List<WndPlayerRankMono> rankItemList;

    /// <summary>
    /// 自己的排行
    /// </summary>
    public WndPlayerRankMono rankItemSelf;

    /// <summary>
    /// 角色技能列表
    /// </summary>
    [Tooltip("角色技能列表")]
    public GameObject GuidObj;
    public Text guidText;
    public GameObject GuidLevel_1;

    /// <summary>
    /// trans标示
    /// </summary>
    public CanvasGroup SubTrans;

    /// <summary>
    /// 设置面板对象
    /// </summary>
    public GameObject Obj_SettingPanel;

    public Toggle Tog_Music;
    public Toggle Tog_MusicBg;
    public Toggle Tog_OperationFix;
    public Toggle Tog_OperationMove;
    public WndFpsMono wndFpsMono;
    public GameObject Obj_Rank1;
    public GameObject Obj_Rank2;
    public GameObject Obj_Rank3;
    public GameObject Obj_GuideEnd;
    public Toggle Tog_Fps;
    public Toggle Tog_Ping;
    public WndComboMono wndComboMono;

    #region Private Fields

    private GameObject instance;
    /// <summary>
    /// Highest bean ID this client knows is taken; new IDs start at beanCreateID + 1.
    /// MyManagerAddBeans and AddLotBeanOnEnterRoom change it; CreateBeans only reads it.
    /// </summary>
    private int beanCreateID;
    /// <summary>
    /// Alpha of SubTrans during the leave fade: LeaveRoom resets it to 0 and each
    /// RefreshUpdateTrans tick adds 0.2.
    /// </summary>
    private float transValue;

    [HideInInspector]
    public string mapName = "Map_5";

    /// <summary>
    /// Bean positions by ID, with Vector2.x holding world x and Vector2.y holding world z. An entry
    /// lives from the add RPC until BeanFly, and its count is what LoopCreateBeans checks against
    /// maxBeansNum.
    /// </summary>
    private Dictionary<int, Vector2> AllBeansPosDic = new Dictionary<int, Vector2>();
    /// <summary>
    /// Pooled bean objects by ID; AddBeansObj and AddLotBeansObj add a key only if that ID is
    /// already in AllBeansPosDic and not yet in this dictionary.
    /// </summary>
    private Dictionary<int, GameObject> AllBeansObjDic = new Dictionary<int, GameObject>();
    #endregion


    #region MonoBehaviour CallBacks
    /// <summary>
    /// Awake()方法将在脚本实例被初始化的时候发送。
    /// </summary>
    void Awake()
    {
        timeText.gameObject.SetActive(true);

        //设置面板
        Tog_MusicBg.isOn = MgrMusic.Instance.isPlayBGM;
        Tog_Music.isOn = MgrMusic.Instance.isPlayClip;
        // The settings panel starts hidden; OpenSettingWnd and CloseSettingWnd show and hide it.
        CommonFunction.SetObjActive(Obj_SettingPanel, false);

        // Fix and Move both show the single BattleOpType flag, with false meaning Fix is on. The
        // listeners are added only further down, so these assignments load the saved state without
        // running any save handler or click sound.
        Tog_OperationFix.isOn = false;
        Tog_OperationMove.isOn = false;
        Tog_OperationFix.isOn = !MgrMusic.Instance.BattleOpType;
        Tog_OperationMove.isOn = MgrMusic.Instance.BattleOpType;

        Tog_Fps.isOn = MgrMusic.Instance.isShowFps;
        Tog_Ping.isOn = MgrMusic.Instance.isShowPing;

        Tog_MusicBg.onValueChanged.AddListener((isOn) =>
        {
            MgrMusic.Instance.SoundPlay((int)EMusicSoundEffect.button_4, 1);
            OnMusicBgValueChanged(isOn);
        });

        Tog_Music.onValueChanged.AddListener((isOn) =>
        {
            MgrMusic.Instance.SoundPlay((int)EMusicSoundEffect.button_4, 1);
            OnMusicValueChanged(isOn);
        });

        // Only the Fix toggle gets a listener, and OnOpFixChanged derives BattleOpType from Fix
        // alone.
        Tog_OperationFix.onValueChanged.AddListener((isOn) =>
        {
            MgrMusic.Instance.SoundPlay((int)EMusicSoundEffect.button_4, 1);
            OnOpFixChanged(isOn);
        });

        // The WndFps window is set up on wndFpsMono's object before the Fps and Ping toggles are
        // wired.
        BaseWndSingleton<WndFps, WndFpsMono>.Instance.OnInit(wndFpsMono.gameObject);

        Tog_Fps.onValueChanged.AddListener((isOn) =>
        {
            MgrMusic.Instance.SoundPlay((int)EMusicSoundEffect.button_4, 1);
            OnTog_FpsValueChanged(isOn);
        });

        Tog_Ping.onValueChanged.AddListener((isOn) =>
        {
            MgrMusic.Instance.SoundPlay((int)EMusicSoundEffect.button_4, 1);
            OnTog_PingValueChanged(isOn);
        });

        // Guide mode needs both MyIOPhotonListener's IsOpenGuid and the user's IsOpenGuid == 1;
        // CreateBeans, CreateOne, CreateOneRobot, UpdateGuidTest and GetRandomPos repeat this
        // test. In guide mode the combat UI is hidden.
        if (MyIOPhotonListener.instance.IsOpenGuid &&
          MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
        {
            CommonFunction.SetObjActive(Obj_CombatUi, false);
        }
        else
        {
            CommonFunction.SetObjActive(Obj_CombatUi, true);
        }
    }


    /// <summary>
    /// Saves the background music choice as 1 or 0, calls MgrMusic.ResetIsOn, then pauses or
    /// restarts the background music to match.
    /// </summary>
    private void OnMusicBgValueChanged(bool _isOn)
    {
        PlayerPrefs.SetInt("IsPlayBGMKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetIsOn();

        if (!_isOn)
        {
            MgrMusic.Instance.BGMPause();
        }
        else
        {
            MgrMusic.Instance.BGMPlay(4, 1);
        }
    }

    /// <summary>
    /// Saves only the sound-clip preference and calls ResetIsOn; nothing plays or stops here.
    /// </summary>
    private void OnMusicValueChanged(bool _isOn)
    {
        PlayerPrefs.SetInt("IsPlayClipKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetIsOn();
    }

    /// <summary>
    /// 操作切换
    /// </summary>
    /// <param name="_isOn"></param>
    private void OnOpFixChanged(bool _isOn)
    {
        // A checked Fix stores 0 and BattleOpType false, and an unchecked Fix stores 1 and true,
        // the inverse of how Awake fills Fix from BattleOpType.
        if (_isOn)
        {
            PlayerPrefs.SetInt("BattleOpTypeKey", 0);
            MgrMusic.Instance.BattleOpType = false;
        }
        else
        {
            PlayerPrefs.SetInt("BattleOpTypeKey", 1);
            MgrMusic.Instance.BattleOpType = true;
        }
    }

    /// <summary>
    /// FPS开关切换
    /// </summary>
    /// <param name="_isOn"></param>
    private void OnTog_FpsValueChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4, 1);
        // Saves 1 or 0 before ResetFpsIsOn runs.
        PlayerPrefs.SetInt("IsShowFpsKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetFpsIsOn();
    }

    /// <summary>
    /// Ping开关切换
    /// </summary>
    /// <param name="_isOn"></param>
    private void OnTog_PingValueChanged(bool _isOn)
    {
        MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4, 1);
        PlayerPrefs.SetInt("IsShowPingKey", _isOn ? 1 : 0);
        MgrMusic.Instance.ResetPingIsOn();
    }

    /// <summary>
    /// Start()方法将在每一帧更新之前被调用
    /// </summary>
    void Start()
    {
        // Instance is set in Start rather than Awake, so code running in another object's Awake in
        // this scene sees it unset.
        Instance = this;

        // With an empty prefab list no hero is spawned, but the timer, the bean loop and the combo
        // window below still start.
        if (playerPrefabList.Count < 1)
        {
            DebugGame.LogError("<Color=Red><b>Missing</b></Color> playerPrefab Reference. Please set it up in GameObject 'Game Manager'");
        }
        else
        {
            // A hero is spawned only when no local PlayerCtrl instance exists yet.
            if (PlayerCtrl.LocalPlayerInstance == null)
            {
                StartCoroutine(CreateOne());
            }
            else
            {
                DebugGame.Log("Ignoring scene load for " + SceneManagerHelper.ActiveSceneName);
            }
        }

        //游戏计时
        LaunchManager.instance.BeginGameTimeCountDown(timeText, countDownText);

        //开始生成随机食物
        StartCoroutine(LoopCreateBeans());

        // Sets up the combo window on wndComboMono's object, as Awake does for the FPS window.
        BaseWndSingleton<WndCombo, WndComboMono>.Instance.OnInit
            (wndComboMono.gameObject);
    }

    /// <summary>
    /// Starts staggered robot creation only when LaunchManager holds at least one robot ID.
    /// </summary>
    public void BeginCreate()
    {
        if (LaunchManager.instance.RobotIDs.Count > 0)
        {
            DebugGame.Log("开始创建机器人");
            StartCoroutine(BeginCreateRobot());
        }
    }

    #endregion

    #region Photon Messages

    /// <summary>
    /// Expects the player's NickName to be an integer ID, and a failed parse only logs. Only the
    /// master client then sends its current gameTime to the new player alone through
    /// RefreshGameTime.
    /// </summary>
    public void OnPhotonPlayerConnected(PhotonPlayer other)
    {
        int id = -1;
        if (!int.TryParse(other.NickName, out id))
        {
            DebugGame.LogError("玩家连接时ID初始化失败，请检查！");
        }

        DebugGame.Log("玩家连接游戏： " + other.NickName);

        //检查是否为主控端
        if (PhotonNetwork.isMasterClient)
        {
            DebugGame.Log("玩家连接游戏 isMasterClient " + PhotonNetwork.isMasterClient);
            photonView.RPC("RefreshGameTime", other, new object[] { LaunchManager.instance.gameTime });
        }
    }

    /// <summary>
    /// Broadcasts this client's gameTime with PhotonTargets.All, so the sender also runs
    /// RefreshGameTime with its own value.
    /// </summary>
    public void AdjustGameTime()
    {
        photonView.RPC("RefreshGameTime", PhotonTargets.All, new object[] { LaunchManager.instance.gameTime });
    }

    /// <summary>
    /// Removes the leaving player from the RoomDataGuiShow component on this GameObject, but only
    /// when the NickName parses as an integer ID.
    /// </summary>
    public void OnPhotonPlayerDisconnected(PhotonPlayer other)
    {
        int id = 0;
        if (int.TryParse(other.NickName, out id))
        {
            DebugGame.Log("GameID:" + other.ID + "玩家ID" + other.NickName + "断开连接");
            transform.GetComponent<RoomDataGuiShow>().RemovePlayer(id);
        }
        else
        {
            DebugGame.LogError("断开连接的玩家ID无法获取");
        }

        if (PhotonNetwork.isMasterClient)
        {
            DebugGame.Log("OnPhotonPlayerConnected isMasterClient " + PhotonNetwork.isMasterClient);
        }
    }

    /// <summary>
    /// Photon callback after leaving the room, reached after the fade started by LeaveRoom, and
    /// returns to the Scene_Ui scene.
    /// </summary>
    public virtual void OnLeftRoom()
    {
        //返回大厅
        SceneManager.LoadScene("Scene_Ui");
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// Runs on every client, the sender included. lastLength is the sender's beanCreateID when it
    /// built the IDs. For example, with a local counter of 30, a batch of 15 IDs (31 to 45) with
    /// lastLength 30 is applied and the counter becomes 45; a later batch also built on lastLength
    /// 30 is dropped because 45 &gt; 30. Equal values are accepted.
    /// </summary>
    [PunRPC]
    void MyManagerAddBeans(int[] beansIdArray, Vector2[] addBeansArray, int id, int lastLength, int beanType, bool isDeath, Vector3 deathPos)
    {
        // Arrays of unequal length are dropped as a whole, and beanCreateID stays unchanged.
        if (beansIdArray.Length != addBeansArray.Length)
        {
            DebugGame.LogError("生成长度不对等请检查！");
            return;
        }

        if (beanCreateID > lastLength)
        {
            DebugGame.LogWarning("无视落后的请求");
            return;
        }
        // The counter is set from the sender's base plus the batch size, not incremented, so every
        // client that applies the same batch ends with the same value.
        beanCreateID = lastLength + beansIdArray.Length;

        for (int i = 0; i < beansIdArray.Length; i++)
        {
            // An ID that is already known keeps its first position, and the new one is ignored.
            if (!AllBeansPosDic.ContainsKey(beansIdArray[i]))
            {
                AllBeansPosDic.Add(beansIdArray[i], addBeansArray[i]);
            }
        }

        AddBeansObj(beansIdArray, addBeansArray, beanType, isDeath, deathPos);
    }

    /// <summary>
    /// Removes the bean from both dictionaries, and starts the fly-to-player animation only if its
    /// object exists. An unknown ID, or a second BeanFly for the same bean, does nothing.
    /// </summary>
    [PunRPC]
    private void BeanFly(int bID, int playerID)
    {
        if (AllBeansPosDic.ContainsKey(bID))
        {
            AllBeansPosDic.Remove(bID);
        }

        if (AllBeansObjDic.ContainsKey(bID))
        {
            GameObject beanObj = AllBeansObjDic[bID];
            AllBeansObjDic.Remove(bID);
            beanObj.GetComponent<BeanSystem>().BeginFly(playerID);
        }
    }

    /// <summary>
    /// Overwrites the local game clock with the sender's value.
    /// </summary>
    [PunRPC]
    private void RefreshGameTime(int gTime)
    {
        DebugGame.Log("<Color=Blue>刷新游戏时间</Color>");
        LaunchManager.instance.gameTime = gTime;
    }


    /// <summary>
    /// Only the master client answers, only when beans exist, and never for robots, whose isRobot
    /// flag CreateOneRobot sets.
    /// </summary>
    public void OnAddPlayer(PlayerCtrl pc)
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (AllBeansPosDic.Count > 0)
            {
                if (!pc.isRobot)
                {
                    SendBeansDicToNewPlayer(pc);
                }
            }
        }
    }

    /// <summary>
    /// Copies the bean dictionary into parallel ID and position arrays in the same order, and the
    /// index guard stops the copy if the enumeration yields more keys than the arrays were sized
    /// for.
    /// </summary>
    public void SendBeansDicToNewPlayer(PlayerCtrl pc)
    {
        int[] bIdArray = new int[AllBeansPosDic.Count];
        Vector2[] bPosArray = new Vector2[AllBeansPosDic.Count];
        int index = 0;
        foreach (int bID in AllBeansPosDic.Keys)
        {
            if (index >= bIdArray.Length)
            {
                DebugGame.LogError("出现奇怪的错误，可能是协程导致的");
                break;
            }

            bIdArray[index] = bID;
            bPosArray[index] = AllBeansPosDic[bID];
            index++;
        }
        // Sent through the new player's own PhotonView to all clients, with the master's
        // beanCreateID as the counter value.
        pc.photonView.RPC("CreateBeansOnConnected", PhotonTargets.All, bIdArray, bPosArray, beanCreateID);
    }

    /// <summary>
    /// Runs until the object is destroyed or StopAllCoroutines runs in RefreshUpdateTrans.
    /// Random.Range with int arguments waits a whole 3 to 9 seconds. Each round that finds fewer
    /// than maxBeansNum positions requests 18 beans: 15 of type 1, 2 of type 2 and 1 of type 3. The
    /// check comes before all 18, so the count can end above 100.
    /// </summary>
    IEnumerator LoopCreateBeans() // game loop should have a "waitForSeconds" routine 
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(3, 10));
            if (AllBeansPosDic.Count < maxBeansNum)
            {
                CreateBeans(15, 1, Vector3.one, isDeath: false);
                CreateBeans(2, 2, Vector3.one, isDeath: false);
                CreateBeans(1, 3, Vector3.one, isDeath: false);
            }
        }
    }

    /// <summary>
    /// Creates robots one at a time, waiting 1.5 seconds before the first and 1 second before each
    /// later one, so three robots appear at about 1.5, 2.5 and 3.5 seconds. The list is read by
    /// reference, so changes made to RobotIDs during the loop are seen.
    /// </summary>
    IEnumerator BeginCreateRobot()
    {
        //根据服务器返回的格式创建对象
        List<int> robotIDList = LaunchManager.instance.RobotIDs;

        bool _isStart = true;
        for (int i = 0; i < robotIDList.Count; i++)
        {
            float _waitFreeTime = 0;
            if (_isStart)
            {
                _waitFreeTime = 1.5f;
                _isStart = false;
            }
            else
            {
                _waitFreeTime = 1;
            }

            yield return new WaitForSeconds(_waitFreeTime);
            CreateOneRobot(robotIDList[i], false, false);
        }
    }

    /// <summary>
    /// Soft cap on known bean positions, checked only in LoopCreateBeans.
    /// </summary>
    private int maxBeansNum = 100;

    /// <summary>
    /// Does nothing in guide mode. Otherwise it builds count consecutive IDs after beanCreateID
    /// without changing the counter; the counter moves only when the MyManagerAddBeans RPC is
    /// applied. For example, with beanCreateID 40 and count 15 it builds IDs 41 to 55 and sends 40
    /// as lastLength.
    /// </summary>
    public void CreateBeans(int count, int beanType, Vector3 deathPos, bool isDeath)
    {
        if (MyIOPhotonListener.instance.IsOpenGuid &&
        MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
        {
            return;
        }

        int[] bIdArray = new int[count];
        Vector2[] bPosArray = new Vector2[count];

        for (int n = 0; n < count; n++)
        {
            bIdArray[n] = beanCreateID + n + 1;
            if (isDeath)
            {
                // Death drops scatter within ±1 of deathPos on x and z. The two-argument Vector3
                // puts the z offset in its y slot, and the implicit conversion to Vector2 keeps x
                // and that value.
                bPosArray[n] = new Vector3(deathPos.x + UnityEngine.Random.Range(-1.0f, 1.0f), deathPos.z + UnityEngine.Random.Range(-1.0f, 1.0f));
            }
            else
            {
                // Other beans take a random point with no wall found beneath it, or (0,0) when all
                // tries fail.
                bPosArray[n] = GetOnePisitionSafe();
            }
        }
        // Reads the local player's PlayerID, so a local PlayerCtrl must exist when this runs.
        photonView.RPC("MyManagerAddBeans", PhotonTargets.All, bIdArray, bPosArray, PlayerCtrl.LocalPlayerInstance.PlayerID, beanCreateID, beanType, isDeath, deathPos);
    }

    /// <summary>
    /// Spawns pooled objects for newly known IDs. Bean types 1, 2 and 3 pick the matching pool, and
    /// any other value falls back to BEAN_1. Beans are placed at height 0.6 with scale 0.3, and
    /// BeanSystem receives deathPos and isDeath along with the position.
    /// </summary>
    private void AddBeansObj(int[] beansIdArray, Vector2[] addBeansArray, int beanType, bool isDeath, Vector3 deathPos)
    {
        for (int i = 0; i < beansIdArray.Length; i++)
        {
            if (AllBeansPosDic.ContainsKey(beansIdArray[i]))
            {
                if (AllBeansObjDic.ContainsKey(beansIdArray[i]))
                {
                    DebugGame.LogWarning("AllBeansObjDicbu不该包含ID = " + beansIdArray[i]);
                }
                else
                {
                    //随机对象池食物
                    BuildingPoolType _poolType = BuildingPoolType.BEAN_1;
                    switch (beanType)
                    {
                        case 1:
                            _poolType = BuildingPoolType.BEAN_1;
                            break;
                        case 2:
                            _poolType = BuildingPoolType.BEAN_2;
                            break;
                        case 3:
                            _poolType = BuildingPoolType.BEAN_3;
                            break;
                        default:
                            _poolType = BuildingPoolType.BEAN_1;
                            break;
                    }
                    GameObject beanObj = BuildingPool.instance.GetBuildingGO(_poolType);

                    beanObj.transform.localScale = Vector3.one * 0.3f;
                    Vector3 beanPos = new Vector3(addBeansArray[i].x, 0.6f, addBeansArray[i].y);

                    beanObj.GetComponent<BeanSystem>().UpdatePosition(beanPos, deathPos, isDeath);
                    beanObj.GetComponent<BeanSystem>().beanID = beansIdArray[i];
                    beanObj.GetComponent<BeanSystem>().beanType = beanType;

                    AllBeansObjDic.Add(beansIdArray[i], beanObj);
                }
            }
        }
    }

    /// <summary>
    /// Shows a pooled "+exp" label under the local hero, so 25 reads "+25"; this needs
    /// PlayerCtrl.LocalPlayerInstance to be set.
    /// </summary>
    public void CreateExpsObj(int _exp)
    {
        GameObject expObj = BuildingPool.instance.GetBuildingGO(BuildingPoolType.EXPAdd);
        expObj.transform.SetParent(PlayerCtrl.LocalPlayerInstance.transform);
        expObj.transform.localPosition = Vector3.zero;
        expObj.transform.localScale = Vector3.one;

        expObj.GetComponent<OnDestory>().text.text = "+" + _exp;
    }

    /// <summary>
    /// Takes the sender's counter as-is, then records positions at once but spreads object creation
    /// over frames.
    /// </summary>
    public void AddLotBeanOnEnterRoom(int[] bIdArray, Vector2[] beansArray, int bCreateID)
    {
        beanCreateID = bCreateID;

        for (int i = 0; i < bIdArray.Length; i++)
        {
            if (!AllBeansPosDic.ContainsKey(bIdArray[i]))
            {
                AllBeansPosDic.Add(bIdArray[i], beansArray[i]);
            }
        }
        StartCoroutine(AddLotBeansObj(bIdArray, beansArray));
    }

    /// <summary>
    /// Creates at most one bean per frame and yields even for skipped IDs, so 500 IDs take 500
    /// frames. Every bean comes from the BEAN_1 pool and is positioned directly, without beanType
    /// or UpdatePosition as in AddBeansObj.
    /// </summary>
    private IEnumerator AddLotBeansObj(int[] beansIdArray, Vector2[] addBeansArray)
    {
        for (int i = 0; i < beansIdArray.Length; i++)
        {
            if (AllBeansPosDic.ContainsKey(beansIdArray[i]))
            {
                if (AllBeansObjDic.ContainsKey(beansIdArray[i]))
                {
                    DebugGame.LogWarning("AllBeansObjDicbu不该包含ID = " + beansIdArray[i]);
                }
                else
                {
                    GameObject beanObj = BuildingPool.instance.GetBuildingGO(BuildingPoolType.BEAN_1);
                    beanObj.transform.localScale = Vector3.one * 0.3f;
                    beanObj.transform.position = new Vector3(addBeansArray[i].x, 0.6f, addBeansArray[i].y);
                    beanObj.GetComponent<BeanSystem>().beanID = beansIdArray[i];
                    AllBeansObjDic.Add(beansIdArray[i], beanObj);
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Makes up to 20 tries; the 21st pass breaks out. Each try picks x and z in [-15, 15] and
    /// sweeps a 0.2-radius sphere 4 units down from height 4.6 against the Wall layer. The first
    /// try with no hit is returned as (x, z), and if all 20 hit, Vector2.zero is returned.
    /// </summary>
    public Vector2 GetOnePisitionSafe()
    {
        Vector2 playerPosition = Vector2.zero;

        bool canComing = false;
        int breakCount = 0;

        do
        {
            breakCount++;
            if (breakCount > 20)
            {
                break;
            }

            Vector3 centerPoint = new Vector3(UnityEngine.Random.Range(-15f, 15f), 0.6f, UnityEngine.Random.Range(-15f, 15f));
            RaycastHit hit;
            if (Physics.SphereCast(centerPoint + new Vector3(0, 4, 0), 0.2f, Vector3.down, out hit, 4.0f,
    1 << LayerMask.NameToLayer("Wall")))
            {
                //不符合条件，重新选择
            }
            else
            {
                playerPosition = new Vector2(centerPoint.x, centerPoint.z);
                canComing = true;
            }
        } while (!canComing);

        return playerPosition;
    }

    /// <summary>
    /// 食物被吃，生成飞行动画
    /// </summary>
    public void BeanWannaFly(int bID, int playerID)
    {
        // Broadcasts removal of an eaten bean, so every client runs BeanFly with the same IDs.
        photonView.RPC("BeanFly", PhotonTargets.All, bID, playerID);
    }

    /// <summary>
    /// Creates the death panel once under Canvas_T and only reactivates it later. Each call
    /// registers the given reborn callback and LeaveRoom on it again.
    /// </summary>
    public void Death(Action reborn)
    {
        //在玩家死亡后生成UI玩家选择
        if (deathPanel_T == null)
        {
            deathPanel_T = Instantiate(deathPanelPrefab, Canvas_T).transform;

            deathPanel_T.localPosition = Vector3.zero;
            deathPanel_T.localScale = Vector3.one;
            deathPanel_T.GetComponent<DeathPanel>().regDeathDelegate(reborn, LeaveRoom);
        }
        else
        {
            deathPanel_T.gameObject.SetActive(true);
            deathPanel_T.GetComponent<DeathPanel>().regDeathDelegate(reborn, LeaveRoom);
        }
    }

    #endregion

    /// <summary>
    /// Each tick raises SubTrans alpha by 0.2 and registers the same callback again until alpha
    /// reaches 1, which takes about five ticks from 0. It then blocks raycasts with the overlay,
    /// stops this object's coroutines, such as the bean loop and robot creation, and leaves the
    /// room.
    /// </summary>
    void RefreshUpdateTrans()
    {
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate
            (TimeDelegateType.UIChangeScenceRefreshPlayInfo, () =>
            {
                transValue += 0.2f;
                Instance.SubTrans.alpha = transValue;
                if (transValue >= 1)
                {
                    Instance.SubTrans.GetComponent<Image>().raycastTarget = true;
                    StopAllCoroutines();
                    PhotonNetwork.LeaveRoom();
                }
                else
                {
                    RefreshUpdateTrans();
                }
            }, 0.10f);
    }

    /// <summary>
    /// Resets the fade, hides the PlayerButtonEventReg object, then starts the tick chain in
    /// RefreshUpdateTrans.
    /// </summary>
    public void LeaveRoom()
    {
        transValue = 0;
        PlayerButtonEventReg.instance.gameObject.SetActive(false);
        RefreshUpdateTrans();
    }

    /// <summary>
    /// 打开设置面板
    /// </summary>
    public void OpenSettingWnd()
    {
        CommonFunction.SetObjActive(Obj_SettingPanel, true);
    }

    /// <summary>
    /// 关闭设置面板
    /// </summary>
    public void CloseSettingWnd()
    {
        CommonFunction.SetObjActive(Obj_SettingPanel, false);
    }


    #region Private Methods

    void LoadArena()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            DebugGame.LogError("PhotonNetwork : Trying to Load a level but we are not the master Client");
        }
    }

    /// <summary>
    /// 随机创建玩家
    /// </summary>
    /// <returns></returns>
    private IEnumerator CreateOne(bool needRandom = false)
    {
        // Waits 0.5 seconds before reading the room's team-to-spawn-group mapping.
        yield return new WaitForSeconds(0.5f);

        Dictionary<int, int> randomPosDic = PhotonNetwork.room.GetTeamPosID_Dic();

        int heroId = 0;
        if (LaunchManager.instance != null)
        {
            heroId = LaunchManager.instance.GetChosenHeroID();
        }

        // needRandom draws a value in 0 to Count-1, and that value is matched against HeroId, not
        // used as a list index.
        if (needRandom)
        {
            heroId = UnityEngine.Random.Range(0, playerPrefabList.Count);
        }

        // Only the first prefab whose HeroId matches is spawned; if none matches, no hero is
        // created.
        foreach (MyGamePlayer _myPlayer in playerPrefabList)
        {
            //将添加一个新角色的逻辑放到这里
            if (_myPlayer.HeroId == heroId)
            {
                GameObject heroPrefab = _myPlayer.HeroPrefab;

                if (MyIOPhotonListener.instance.IsOpenGuid &&
            MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
                {
                    // Guide mode always spawns the hero at the first entry of
                    // randomRebornPositionList.
                    PhotonNetwork.Instantiate(heroPrefab.name, randomRebornPositionList[0].position, Quaternion.identity, 0);
                }
                else
                {
                    // Maps the local team ID to a spawn group; a team missing from the dictionary
                    // throws KeyNotFoundException.
                    int rTeamId = randomPosDic[LaunchManager.instance.localPlayerTeamID];
                    PhotonNetwork.Instantiate(heroPrefab.name, GetRandomPos(rTeamId), Quaternion.identity, 0);

                    // Shows three team flags per spawn group: group 0 shows 0, 4 and 8; group 1
                    // shows 1, 3 and 8; group 2 shows 2, 4 and 6. Any other group shows none, and
                    // the list needs at least nine entries.
                    switch (rTeamId)
                    {
                        case 0:
                            teamFlagList[0].transformPos.gameObject.SetActive(true);
                            teamFlagList[4].transformPos.gameObject.SetActive(true);
                            teamFlagList[8].transformPos.gameObject.SetActive(true);
                            break;

                        case 1:
                            teamFlagList[1].transformPos.gameObject.SetActive(true);
                            teamFlagList[3].transformPos.gameObject.SetActive(true);
                            teamFlagList[8].transformPos.gameObject.SetActive(true);
                            break;

                        case 2:
                            teamFlagList[2].transformPos.gameObject.SetActive(true);
                            teamFlagList[4].transformPos.gameObject.SetActive(true);
                            teamFlagList[6].transformPos.gameObject.SetActive(true);
                            break;
                    }
                }
                break;
            }
        }


    }

    /// <summary>
    /// Reads the robot's JSON from the room by ID and returns with an error when there is none. It
    /// then spawns the robot as a room-owned scene object using the prefab that matches its HeroID.
    /// </summary>
    public void CreateOneRobot(int id, bool needmove, bool isGuid, int _index = 0)
    {
        string playerJson = PhotonNetwork.room.GetJson(id);

        if (playerJson != null)
        {
            DebugGame.Log("<Color=Cyan>获取到机器人数据：</Color>\n" + playerJson);
        }
        else
        {
            Debug.LogError("机器人数据未初始化，无法生成机器人，请检查");
            return;
        }

        Dictionary<int, int> randomPosDic = PhotonNetwork.room.GetTeamPosID_Dic();
        JsonValue jsonValue = JsonUtility.ToObjectFromJS(playerJson);

        PlayPrivateData _playerData = new PlayPrivateData(jsonValue);

        // If no prefab matches HeroID, heroPrefab stays null and heroPrefab.name below throws.
        GameObject heroPrefab = null;

        foreach (MyGamePlayer _myPlayer in playerPrefabList)
        {
            //将添加一个新角色的逻辑放到这里
            if (_myPlayer.HeroId == _playerData.HeroID)
            {
                heroPrefab = _myPlayer.HeroPrefab;
                break;
            }
        }

        // The spawn group is looked up even in guide mode, so the robot's TeamID must be a key of
        // the dictionary.
        int randomTId = randomPosDic[_playerData.TeamID];

        Vector3 randomPos = GetRandomPos(randomTId);

        if (MyIOPhotonListener.instance.IsOpenGuid &&
            MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
        {
            // In guide mode, level 2 uses reborn point 1, and level 3 uses point _index + 1, so
            // callers passing 0, 1 and 2 get points 1, 2 and 3. Other levels keep GetRandomPos's
            // guide value, Vector3.zero.
            if (MgrLogin.Instance.UserInfo.InGuidLargeLevel == 2)
            {
                randomPos = randomRebornPositionList[1].position;
            }
            else if (MgrLogin.Instance.UserInfo.InGuidLargeLevel == 3)
            {
                _index++;
                randomPos = randomRebornPositionList[_index].position;
            }
        }

        GameObject _robotObj = PhotonNetwork.InstantiateSceneObject(heroPrefab.name, randomPos, Quaternion.identity, 0, null);

        PlayerCtrl _pCtrl = _robotObj.GetComponent<PlayerCtrl>();

        if (MyIOPhotonListener.instance.IsOpenGuid &&
            MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
        {
            // In guide mode the robot gets an arrow effect from Resources, placed 1.2 units below
            // its 3D UI anchor.
            GameObject _arrow = Instantiate(Resources.Load("ZX_Skill/Effect/Jiantou")) as GameObject;
            _arrow.transform.SetParent(_pCtrl.player3DUI_Transform);
            _arrow.transform.localPosition = new Vector3(0,-1.2f,0);
        }

        _pCtrl.PlayerID = _playerData.PlayerID;
        _pCtrl.isRobot = true;

        // Movement search starts for every robot outside guide mode, but in guide mode only at
        // level 3.
        if (MyIOPhotonListener.instance.IsOpenGuid &&
            MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
        {
            if (MgrLogin.Instance.UserInfo.InGuidLargeLevel == 3)
            {
                _pCtrl.inductorMgr.BeginMoveSearch(_pCtrl);
            }
        }
        else
        {
            _pCtrl.inductorMgr.BeginMoveSearch(_pCtrl);
        }
    }

    /// <summary>
    /// Hides both guide objects first, then in guide mode shows GuidObj and sets text, skill
    /// buttons and robots for the current level. Level 1 hides every skill button, level 2 spawns
    /// one robot and shows only skill 1001, and level 3 spawns robots and shows all skills. Any
    /// other level leaves only GuidObj visible with its text unchanged.
    /// </summary>
    public void UpdateGuidTest()
    {
        CommonFunction.SetObjActive(GuidObj, false);
        CommonFunction.SetObjActive(GuidLevel_1, false);

        if (MyIOPhotonListener.instance.IsOpenGuid &&
            MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
        {
            CommonFunction.SetObjActive(GuidObj, true);

            switch (MgrLogin.Instance.UserInfo.InGuidLargeLevel)
            {
                case 1:
                    CommonFunction.SetObjActive(GuidLevel_1, true);
                    guidText.text = "欢迎来到魔法师的世界~先熟悉一下移动方式吧！请操作摇杆移动角色到地图中的 <color=#FFAE00FF>闪烁光圈！</color>";
                    //技能禁用
                    foreach (SkillJsComponent t in PlayerButtonEventReg.instance.allSkillButtonJoystick)
                    {
                        CommonFunction.SetObjActive(t.gameObject, false);
                    }
                    break;

                case 2:

                    //生成一个低级机器人
                    LaunchManager.instance.CreateOneRobot(1);

                    guidText.text = "很好！你已经学会了如何移动角色，现在就来面对敌人吧！请使用技能 <color=#FFAE00FF>爆炸火球</color> 击败敌人！";

                    //每一个技能按钮控制默认激活
                    foreach (SkillJsComponent t in PlayerButtonEventReg.instance.allSkillButtonJoystick)
                    {
                        if (t.skillEventComponent.skillInfo.skillId == 1001)
                        {
                            CommonFunction.SetObjActive(t.gameObject, true);
                        }
                        else
                        {
                            CommonFunction.SetObjActive(t.gameObject, false);
                        }
                    }
                    break;

                case 3:

                    LaunchManager.instance.CreateOneRobot(3);
                    guidText.text = "嗯哼~一个敌人是不是非常轻松？接下来可是要面对3个敌人噢~使用你全部的技能结束战斗吧！";

                    foreach (SkillJsComponent t in PlayerButtonEventReg.instance.allSkillButtonJoystick)
                    {
                        CommonFunction.SetObjActive(t.gameObject, true);
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// 重新获取某个队伍ID的一个随机重生点
    /// </summary>
    /// <returns></returns>
    public Vector3 GetRandomPos(int _teamId)
    {
        // Guide mode always returns Vector3.zero.
        if (MyIOPhotonListener.instance.IsOpenGuid &&
            MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
        {
            return Vector3.zero;
        }
        // The index ranges from 0 to total/3 - 1 across all teams, so each team needs at least
        // that many points. For example, 12 points give indices 0 to 3, so each team needs 4 or
        // more.
        int randomIndex = UnityEngine.Random.Range(0, teamRebornPositionList.Count / 3);

        List<Transform> teamPositions = new List<Transform>();

        foreach (RebornPosition rebornPos in teamRebornPositionList)
        {
            if (rebornPos.teamId == _teamId)
            {
                teamPositions.Add(rebornPos.transformPos);
            }
        }
        // With no point for the team it only logs, and the indexing below then throws
        // ArgumentOutOfRangeException.
        if (teamPositions.Count == 0)
        {
            Debug.LogError("没有设置重生点，请检查");
        }
        return teamPositions[randomIndex].position;
    }
    #endregion
}


/// <summary>
/// 战队重生位置
/// </summary>
[Serializable]
public class RebornPosition
{
    /// <summary>
    /// Compared against the spawn-group ID passed to GetRandomPos; teamFlagList ignores it and uses
    /// only transformPos.
    /// </summary>
    public int teamId;
    public Transform transformPos;
}
