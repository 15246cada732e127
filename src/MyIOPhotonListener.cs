using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 大厅服务器连接：连接、收发协议、断线重连；战斗结束回到大厅时打开结算界面。挂在启动场景，跨场景保留。
/// </summary>
public class MyIOPhotonListener : MonoBehaviour, IPhotonPeerListener
{
    public static MyIOPhotonListener instance;
    public static PhotonPeer peer;

    /// <summary>KTPlay 等 SDK 开关</summary>
    public bool OpenKTPlay;
    /// <summary>战斗结算数据待显示</summary>
    public bool IsBattleResultData;
    /// <summary>上一局所有玩家的数据</summary>
    public List<PlayPrivateData> allPlayerDataList = new List<PlayPrivateData>();

    /// <summary>新手引导开关（作弊面板的本地设置）</summary>
    public bool IsOpenGuid
    {
        get { return McDebugCheat.IsOpenGuideAndCG; }
    }

    private ProtocolReceiveHandler receiveHandler = new ProtocolReceiveHandler();

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // 在 Start 注册，排在 LaunchManager（Awake 注册）之后：它的结束回调先置 IsBattleResultData
        SceneManager.sceneLoaded += OnSceneLoaded;
        peer = new PhotonPeer(this, ConnectionProtocol.Udp);
        peer.Connect(McDebugCheat.IpAndPort, "Lobby");
    }

    void Update()
    {
        if (peer == null)
            return;
        peer.Service();
        if (peer.PeerState == PeerStateValue.Connected)
            BaseProtocolRequest.PushProtocolRequset();
    }

    void OnDestroy()
    {
        if (instance == this)
            SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// 清空待回包列表并重新登录（断开时先重连，连上后由 MgrFunctionClose 发登录）
    /// </summary>
    public void OnRetryConnect()
    {
        BaseProtocolRequest.protocolList.Clear();
        BaseProtocolRequest.netWattingList.Clear();
        if (peer.PeerState == PeerStateValue.Connected)
            BaseMgrSingleton<MgrFunctionClose>.Instance.Init();
        else if (peer.PeerState == PeerStateValue.Disconnected)
            peer.Connect(McDebugCheat.IpAndPort, "Lobby");
    }

    public void DebugReturn(DebugLevel level, string message)
    {
        DebugGame.Log(level + ": " + message);
    }

    public void OnOperationResponse(OperationResponse operationResponse)
    {
        receiveHandler.SelectReceiveProtocol(operationResponse);
    }

    public void OnEvent(EventData eventData)
    {
        receiveHandler.SelectReceiveProtocol(eventData);
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        DebugGame.Log("大厅服务器连接状态：" + statusCode, DebugColor.Cyan);
        if (statusCode == StatusCode.Connect)
        {
            BaseMgrSingleton<MgrFunctionClose>.Instance.Init();
        }
        else
        {
            Debug.LogWarning("与大厅服务器断开（" + statusCode + "），1 秒后重连");
            Invoke("OnRetryConnect", 1f);
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "Scene_Ui")
            return;
        MgrMain.instance.ReInit();
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerInfo);
        if (!IsBattleResultData)
            return;
        BaseWndSingleton<WndBattleEnd, WndBattleEndMono>.Instance.OnOpen();
        BaseWndSingleton<WndBattleEnd, WndBattleEndMono>.Instance.SetAfterBattleInfo(allPlayerDataList);
        IsBattleResultData = false;
    }
}
