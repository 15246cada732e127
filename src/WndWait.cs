/*
 * Waiting screen shown before a match. On open it plays a sound and chooses which tips and
 * progress text to show from the guide flags and MgrTeam.roomType, and other code fills its labels
 * through the three text setters.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class WndWait : BaseWndSingleton<WndWait, WndWaitMono>
{
    #region 变量
    #endregion

    #region 生命周期
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        MgrMusic.Instance.SoundPlayShot(1);
        // Guide mode needs both the listener's IsOpenGuid and the user's IsOpenGuid equal to 1; it
        // shows guide tips and the guide loading object instead of the time text.
        if(MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
        {
            BaseRefDataSingleton<RefRandomTipsList>.Instance.ShowGuidRandomTips();
            CommonFunction.SetObjActive(mono.Txt_Time.gameObject, false);
            CommonFunction.SetObjActive(mono.Obj_GuideLoading, true);
        }
        else
        {
            CommonFunction.SetObjActive(mono.Txt_Time.gameObject, true);
            CommonFunction.SetObjActive(mono.Obj_GuideLoading, false);
        }
        // The room type checks run after the guide check, so room type 2 or 3 hides the time text
        // in either case and adds team or robot tips.
        if(MgrTeam.Instance.roomType == (int)FightType.TeamFight)
        {
            CommonFunction.SetObjActive(mono.Txt_Time.gameObject, false);
            BaseRefDataSingleton<RefRandomTipsList>.Instance.ShowTeamRandomTips();
        }
        if (MgrTeam.Instance.roomType == (int)FightType.RobotFight)
        {
            CommonFunction.SetObjActive(mono.Txt_Time.gameObject, false);
            BaseRefDataSingleton<RefRandomTipsList>.Instance.ShowRobotRandomTips();
        }
        
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void SetTextInfo(string _content)
    {
        CommonFunction.SetText(mono.Txt_Time,_content);
    }
    public void SetTextValue(string _content)
    {
        CommonFunction.SetText(mono.Txt_Value, _content);
    }
    public void SetGuideTextValue(string _content)
    {
        CommonFunction.SetText(mono.Txt_GuideLoadingValue, _content);
    }

    #endregion
}
