/*
 * Hosts the player details window with three tabs (main profile, tier and match history) plus the
 * likes list that belongs to the main tab. SetInfo first asks MgrRelation for the user's
 * relations, and only in its callback opens the window and fills the main tab. Toggles then switch
 * tabs, hiding every sub-window before showing the chosen one. While the window is open, a
 * broadcast listener updates the name, signature and sex shown on the main tab, and OnClose
 * removes it.
 */
using IO.Operations;
using System;
using UnityEngine;
using UnityEngine.UI;

public class WndPlayer : BaseWndSingleton<WndPlayer, WndPlayerMono>
{
    public SubWndPlayerMain wndMain;
    public SubWndPlayerRank wndRank;
    public SubWndPlayerHistory wndHistory;

    UserInfo curUserInfo;

    string curTypeName = string.Empty;

    public override void OnInit(UnityEngine.GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.Btn_Back, (GameObject obj) => { OnClose(); });

        ///初始化toggle按钮
        foreach (var tog in mono.Toggle_List)
        {
            // Each listener captures its own toggle, so the handler identifies the tab by that
            // toggle's object name.
            tog.onValueChanged.AddListener((bool isOn) => { OnValueChanged(isOn, tog.gameObject); });
        }

        wndMain = new SubWndPlayerMain();
        wndMain.Init(mono.Obj_Main.gameObject);
        wndRank = new SubWndPlayerRank();
        wndRank.Init(mono.Obj_Rank.gameObject);
        wndHistory = new SubWndPlayerHistory();
        wndHistory.Init(mono.Obj_History.gameObject);
        // The likes list hangs off the main sub-window but is built from this window's
        // Obj_MainList object.
        wndMain.wndMainList = new SubWndPlayerMainList();
        wndMain.wndMainList.Init(mono.Obj_MainList.gameObject);
    }

    public override void OnOpen()
    {

        base.OnOpen();
        mono.Toggle_List[0].isOn = true;

        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshPlayerNameInfo, (object[] _obj) =>
        {
            string _name = _obj[0].ToString();
            string _sign = _obj[1].ToString();
            UserSexType _sex = (UserSexType)_obj[2];
            CommonFunction.SetText(wndMain.mono.Txt_Name, _name);
            CommonFunction.SetText(wndMain.mono.Txt_Signature, _sign);
            CommonFunction.SetObjActive(wndMain.mono.Obj_Male, _sex == UserSexType.Man);
            CommonFunction.SetObjActive(wndMain.mono.Obj_Female, _sex == UserSexType.Women);
        });
        
    }

    public void SetInfo(UserInfo _info)
    {
        curUserInfo = _info;

        BaseMgrSingleton<MgrRelation>.Instance.RequestRelations(_info.Id, () =>
        {
            OnOpen();
            wndMain.Show();
            wndMain.RefreshInfo(_info);
        });
    }

    public override void OnClose()
    {
        base.OnClose();
        wndMain.Hide();
        wndRank.Hide();
        wndHistory.Hide();
        wndMain.wndMainList.Hide();

        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshPlayerNameInfo);
    }

    void OnValueChanged(bool _isOn, GameObject _obj)
    {
        // Events with isOn false are ignored, and a tab that is already active is not reloaded.
        if (!_isOn)
        {
            return;
        }
        if (curTypeName.Equals(_obj.name))
        {
            return;
        }
        curTypeName = _obj.name;

        // SOUND PLAY
        MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1.0f);

        wndMain.Hide();
        wndRank.Hide();
        wndHistory.Hide();
        wndMain.wndMainList.Hide();

        switch (_obj.name)
        {
            case "Tab_Main":
                wndMain.Show();
                wndMain.RefreshInfo(curUserInfo);
                break;
            case "Tab_Rank":
                wndRank.SetInfoAndShow(curUserInfo);
                break;
            case "Tab_History":


                // The history tab is shown only after the record list for this user arrives, and
                // only if it is still the chosen tab of the open window.
                BaseMgrSingleton<MgrFightRecord>.Instance.RequestRecordList(curUserInfo.Id, () =>
                {
                    if (IsShow && curTypeName == "Tab_History")
                        wndHistory.SetInfoAndShow(BaseMgrSingleton<MgrFightRecord>.Instance.list);
                });

                break;
        }
    }
}
