/*
 * Scene MonoBehaviour that starts the client. Awake publishes the first instance as
 * MgrMain.instance. Start initializes ReYunGame, MgrUi with wndMono, MgrInputController and
 * MgrRefData, then starts a repeating timer every 0.1 s. Every timer tick drives MgrTimeDelegate,
 * and about once a second it advances MgrLogin.serverTime. Update ticks the FPS and battle-end
 * windows each frame, and the coroutine wrappers let non-MonoBehaviour code run coroutines on this
 * object.
 */
using System;
using UnityEngine;
using System.Collections;

public class MgrMain : MonoBehaviour
{
    public WndMono wndMono;

    public float Btn_Duration;
    public float Btn_Strength;

    public static MgrMain instance;
    bool isInit = false;
	
	//当前版本
	public int Version;

	public GameObject Obj_UpdateWnd;

    void Awake()
    {
        // Later MgrMain objects do not replace the first instance.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        ReYunGame.Instance.Game_Init("YOUR_REYUN_APP_KEY", "android");
        BaseMgrSingleton<MgrUi>.Instance.Init(wndMono);
        BaseMgrSingleton<MgrInputController>.Instance.Init(this);
        BaseMgrSingleton<MgrRefData>.Instance.Init();
        StartGameInvoke();
        isInit = true;
    }
    
    /// <summary>
    /// 重新播完，没有重新加载Canvas，那么需要重新拿wndMono引用，重新初始化引用
    /// </summary>
    public void ReInit()
    {
        if (wndMono == null)
        {
            // If nothing exists at "Canvas/Ui_Main", GetComponent is called on null and throws.
            wndMono = GameObject.Find("Canvas/Ui_Main").GetComponent<WndMono>();
        }
        BaseMgrSingleton<MgrUi>.Instance.Init(wndMono);
    }
    /// <summary>
    /// 计时时间
    /// </summary>
    private float nowTimes = 0;
    void Update()
    {
        if (BaseWndSingleton<WndFps, WndFpsMono>.Instance != null)
        {
            BaseWndSingleton<WndFps, WndFpsMono>.Instance.update();
        }
        if (BaseWndSingleton<WndBattleEnd, WndBattleEndMono>.Instance != null)
        {
            BaseWndSingleton<WndBattleEnd, WndBattleEndMono>.Instance.update();
        }
    }

    /// <summary>
    /// 开启协程
    /// </summary>
    public void StartCoroutineGame( IEnumerator routine)
    {
        StartCoroutine(routine);
    }

    /// <summary>
    /// 关闭协程
    /// </summary>
    public void StopCoroutineGame(IEnumerator routine)
    {
        // StopCoroutine with an IEnumerator stops only a coroutine started with that same
        // enumerator object.
        StopCoroutine(routine);
    }
    /// <summary>
    /// 开启定时器
    /// </summary>
    void StartGameInvoke()
    {
        // The timer method is named by the string "InvokeRepeating", the method of that name
        // below, so renaming it silently stops the timer. It starts at once and repeats every 0.1
        // s.
        InvokeRepeating("InvokeRepeating", 0, 0.1f);
    }
    /// <summary>
    /// 关闭定时器
    /// </summary>
    void CancelGameInvoke()
    {
        CancelInvoke("InvokeRepeating");
    }
    /// <summary>
    /// 定时器方法
    /// </summary>
    void InvokeRepeating()
    {
        // nowTimes counts tenths of a second. For example, at 1.0 it becomes 0.1 and serverTime
        // goes up by one, so ten ticks make roughly one second.
        if (nowTimes >= 1)
        {
            // This tick's tenth counts too, and what ran past the second carries over.
            nowTimes += 0.1f - 1;
            BaseMgrSingleton<MgrLogin>.Instance.serverTime++;
        }
        else 
        {
            nowTimes += 0.1f;
        }
        // Runs on every tick, whichever branch was taken above.
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnInvokeRepeating();
    }
}
