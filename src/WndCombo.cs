/*
 * Shows a kill-streak banner. Each AddRecord plays a streak sound, fills the small or large panel
 * with the two names, marks the streak count, and hides both panels two seconds after the latest
 * record.
 */
using UnityEngine;

public class WndCombo : BaseWndSingleton<WndCombo, WndComboMono> {
    #region 变量
    /// <summary>
    /// Id of the pending hide timer, or -1 before any has been registered.
    /// </summary>
    int hideTimerId;
    #endregion

    #region 生命周期
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        hideTimerId = -1;
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }
    #endregion


    public void AddRecord(string KillerName, string KilledName, int times)
    {
        // The sound id is times plus 100, capped at 106, and 101 stays silent: times 1 plays
        // nothing, 3 plays 103 and 9 plays 106.
        int soundId = times + 100;
        if (soundId > 106) soundId = 106;
        if (soundId != 101) MgrMusic.Instance.SoundPlay(soundId, 1.0f); 

        // A new record cancels the pending hide, so the two-second display window restarts.
        if(hideTimerId != -1) MgrTimeDelegate.Instance.OnUnReginTimeDelegate(hideTimerId);
        if (times <= 4)
        {
            CommonFunction.SetText(mono.Txt_FourKiller, KillerName);
            CommonFunction.SetText(mono.Txt_FourKilled, KilledName);
        }
        else
        {
            CommonFunction.SetText(mono.Txt_SuperKiller, KillerName);
            CommonFunction.SetText(mono.Txt_SuperKilled, KilledName);
        }
        CommonFunction.SetObjActive(mono.Obj_FourPanel, times <= 4);
        CommonFunction.SetObjActive(mono.Obj_SuperPanel, times > 4);

        // Above 6 the last count marker is shown; otherwise marker times minus 2 is the only one
        // active, so 2 lights index 0, 5 lights index 3 and 1 lights none.
        if (times > 6) CommonFunction.SetObjActive(mono.killCountList[mono.killCountList.Count - 1], true);
        else
        {
            for (int i = 0; i < mono.killCountList.Count; ++i)
            {
                CommonFunction.SetObjActive(mono.killCountList[i], (times - 2) == i);
            }
            
        }
        hideTimerId = MgrTimeDelegate.Instance.OnReginCommonTimeDelegate(()=>{
            CommonFunction.SetObjActive(mono.Obj_FourPanel,false);
            CommonFunction.SetObjActive(mono.Obj_SuperPanel,false);
        },2f);
    }
}
