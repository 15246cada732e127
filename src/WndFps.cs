/*
 * Shows a frame-rate readout and a ping readout, each refreshed every half second and coloured by
 * range. update drives both and counts one frame per call. Visibility follows the isShowFps and
 * isShowPing flags on MgrMusic. The fields carry running totals between calls.
 */
using UnityEngine;
using UnityEngine.UI ;

public class WndFps : BaseWndSingleton<WndFps, WndFpsMono>
{
    /// <summary>
    /// Number of calls since the last FPS refresh.
    /// </summary>
    private int frames = 0;
    //存储当前fps值的变量
    private int fps = 0;
    //统计本次刷新周期内帧率累加值的变量      
    private float accum = 0;
    //距离下次刷新fps的剩余时间    
    private float timeLeft = 0;
    //fps和ping值的刷新间隔     
    float updateInterval = 0.5f;
    //用于判断更新下个pingTime的时间 
    float pingTimeLeft = 0;
    //ping值
    int ping = 0;

    /// <summary>
    /// Set by SetPingIsOn; UpdatePing reads MgrMusic's flag instead of this field.
    /// </summary>
    bool isShowPing;

    /// <summary>
	/// 构造函数
	/// </summary>
	public WndFps()
	{
	}

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public void SetPingIsOn(bool isOn)
    {
        isShowPing = isOn;
        // Toggles the ping text immediately. UpdatePing will switch it again on the next call
        // according to MgrMusic.Instance.isShowPing.
        CommonFunction.SetObjActive(mono.Txt_PingValue.gameObject, isOn);
    }

    public void update()
    {
        UpdateFps();
        UpdatePing();
    }

    private void UpdateFps()
    {
        // Returns early when either the text is not assigned or display is turned off.
        // SetObjActive runs only when the state actually changes.
        if (mono.Txt_FpsValue == null) return;
        if (!MgrMusic.Instance.isShowFps)
        {
            if (mono.Txt_FpsValue.gameObject.activeSelf)
            {
                CommonFunction.SetObjActive(mono.Txt_FpsValue.gameObject, false);
            }
            return;
        }
        if (!mono.Txt_FpsValue.gameObject.activeSelf)
        {
            CommonFunction.SetObjActive(mono.Txt_FpsValue.gameObject, true);
        }
        timeLeft -= Time.deltaTime;
        // Adds the instantaneous rate of this frame, scaled by timeScale. The value divides by
        // deltaTime, so a zero deltaTime would make it infinite.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        //到一定时间才开始计算，不然fps值一直在变化
        if (timeLeft <= 0.0f)
        {
            fps = (int)(accum / frames);   //计算出当前fps值
            timeLeft = updateInterval;
            accum = 0.0f;
            frames = 0;
            CommonFunction.SetText(mono.Txt_FpsValue, fps.ToString());
            // Three colour bands: above 45, 31 to 45, and 30 or less.
            if (fps > 45)
            {
                mono.Txt_FpsValue.color = mono.Col_FpsBetween4560;
                mono.Txt_FpsUnit.color = mono.Col_FpsBetween4560;
            }
            else if (fps > 30 && fps <= 45)
            {
                mono.Txt_FpsValue.color = mono.Col_FpsBetween3045;
                mono.Txt_FpsUnit.color = mono.Col_FpsBetween3045;
            }
            else
            {
                mono.Txt_FpsValue.color = mono.Col_FpsBelow30;
                mono.Txt_FpsUnit.color = mono.Col_FpsBelow30;
            }
        }
    }

    private void UpdatePing()
    {
        if (mono.Txt_PingValue == null) return;
        if (!MgrMusic.Instance.isShowPing)
        {
            if (mono.Txt_PingValue.gameObject.activeSelf)
            {
                CommonFunction.SetObjActive(mono.Txt_PingValue.gameObject, false);
            }
            return;
        }
        if (!mono.Txt_PingValue.gameObject.activeSelf)
        {
            CommonFunction.SetObjActive(mono.Txt_PingValue.gameObject, true);
        }
        pingTimeLeft -= Time.deltaTime;
        //到一定时间才开始计算，不然ping值一直在变化
        if (pingTimeLeft <= 0.0f)
        {
            ping = PhotonNetwork.GetPing();   //获取当前ping值
            pingTimeLeft = updateInterval;
            CommonFunction.SetText(mono.Txt_PingValue, ping.ToString());
            // Three colour bands: 100 or less, 101 to 199, and 200 or more. A ping of exactly 200
            // falls into the last band.
            if (ping > 100 && ping < 200)
            {
                mono.Txt_PingValue.color = mono.Col_PingBetween100200;
                mono.Txt_PingUnit.color = mono.Col_PingBetween100200;
            }
            else if (ping <= 100)
            {
                mono.Txt_PingValue.color = mono.Col_PingBelow100;
                mono.Txt_PingUnit.color = mono.Col_PingBelow100;
            }
            else
            {
                mono.Txt_PingValue.color = mono.Col_PingUp200;
                mono.Txt_PingUnit.color = mono.Col_PingUp200;
            }
        }
    }

}
