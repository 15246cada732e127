/*
 * Runs the leaderboard window. A row of board toggles (tier, points, wins, followers, likes) and a
 * row of period toggles (daily, weekly, all) choose which list to request from MgrRank.
 * OnRefreshRankInfo then draws a stored list into pooled SubWndRankItem rows. curRankType and
 * curRankTimeType hold the current choice: each row is filled with them, and the period handler
 * uses the board type to pick the request. Period arguments are 0 for daily, 1 for weekly and 2
 * for all time, and opening the window resets to the tier board with no period toggles.
 */
using IO.Operations;
using System.Collections.Generic;
using UnityEngine;

public class WndRank : BaseWndSingleton<WndRank, WndRankMono>
{
    /// <summary>
    /// Chosen board and period, updated by the toggle handlers before the matching request.
    /// </summary>
    WndRankType curRankType;
    WndRankTimeType curRankTimeType;

    List<SubWndRankItem> list;

    private Animator Anim;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        list = new List<SubWndRankItem>();

        CommonFunction.SetButtonClick(mono.Btn_Close, (GameObject obj) => { OnClose(); });

        /// 初始化toggle列表
        foreach (var tog in mono.Tog_RankTypeList)
        {
            tog.onValueChanged.AddListener((bool isOn) => { OnRankValueChanged(isOn, tog.gameObject); });
        }

        foreach (var tog in mono.Tog_RankTimeTypeList)
        {
            tog.onValueChanged.AddListener((bool isOn) => { OnRankTimeValueChanged(isOn, tog.gameObject); });
        }

        // Animator on the window root, used by PlayAnim to play its Open state.
        Anim = mono.gameObject.GetComponent<Animator>();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // All column headers are hidden and only the one for the current board is turned on.
        for (int i = 0; i < mono.Obj_RankTitleList.Count; i++)
        {
            CommonFunction.SetObjActive(mono.Obj_RankTitleList[i], false);
        }

        curRankType = WndRankType.Rank;

        CommonFunction.SetObjActive(mono.Obj_RankTitleList[0], true);

        TogTimeTypeListShow(-1);


        BaseMgrSingleton<MgrRank>.Instance.RequestRankList();
        // Turning the first board toggle on fires its handler only if it was off, which then
        // requests the tier list again.
        mono.Tog_RankTypeList[0].isOn = true;
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void PlayAnim()
    {
        Anim.Play("Open");
    }

    void OnRankValueChanged(bool _isOn, GameObject _obj)
    {
        if (_isOn)
        {
            // SOUND PLAY
            MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1.0f);

            for (int i = 0; i < mono.Obj_RankTitleList.Count; i++)
            {
                CommonFunction.SetObjActive(mono.Obj_RankTitleList[i], false);
            }

            switch (_obj.name)
            {
                case "Tab_Rank":
                    curRankType = WndRankType.Rank;
                    CommonFunction.SetObjActive(mono.Obj_RankTitleList[0], true);

                    TogTimeTypeListShow(-1);

                    BaseMgrSingleton<MgrRank>.Instance.RequestRankList();
                    break;
                case "Tab_Point":
                    curRankType = WndRankType.Point;
                    CommonFunction.SetObjActive(mono.Obj_RankTitleList[1], true);

                    // The points board offers daily and weekly only; the win, follower and like
                    // boards also offer all time.
                    TogTimeTypeListShow(1);
                    // Requests the daily list directly. Selecting Daily inside TogTimeTypeListShow
                    // fires the period handler only when Daily was not already on, so this call
                    // covers the case where it was.
                    BaseMgrSingleton<MgrRank>.Instance.RequestPointRankList((int)WndRankTimeType.Daily);
                    break;
                case "Tab_Win":
                    curRankType = WndRankType.Win;
                    CommonFunction.SetObjActive(mono.Obj_RankTitleList[2], true);

                    TogTimeTypeListShow(2);
                    BaseMgrSingleton<MgrRank>.Instance.RequestWinRankList((int)WndRankTimeType.Daily);
                    break;
                case "Tab_Follower":
                    curRankType = WndRankType.Follower;
                    CommonFunction.SetObjActive(mono.Obj_RankTitleList[3], true);

                    TogTimeTypeListShow(2);
                    BaseMgrSingleton<MgrRank>.Instance.RequestFollowerRankList((int)WndRankTimeType.Daily);
                    break;
                case "Tab_Like":
                    curRankType = WndRankType.Like;
                    CommonFunction.SetObjActive(mono.Obj_RankTitleList[4], true);

                    TogTimeTypeListShow(2);
                    BaseMgrSingleton<MgrRank>.Instance.RequestLikeRankList((int)WndRankTimeType.Daily);
                    break;
            }


        }

    }

    void OnRankTimeValueChanged(bool _isOn, GameObject _obj)
    {
        if (_isOn)
        {
            // SOUND PLAY
            MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1.0f);

            switch (_obj.name)
            {
                case "Tab_Daily":
                    curRankTimeType = WndRankTimeType.Daily;
                    if(curRankType == WndRankType.Point)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestPointRankList((int)WndRankTimeType.Daily);
                    }else if(curRankType == WndRankType.Win)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestWinRankList((int)WndRankTimeType.Daily);
                    }else if(curRankType ==  WndRankType.Follower)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestFollowerRankList((int)WndRankTimeType.Daily);
                    }else if(curRankType == WndRankType.Like)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestLikeRankList((int)WndRankTimeType.Daily);
                    }
                    break;
                case "Tab_Weekly":
                    curRankTimeType = WndRankTimeType.Weekly;
                    if (curRankType == WndRankType.Point)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestPointRankList((int)WndRankTimeType.Weekly);
                    }
                    else if (curRankType == WndRankType.Win)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestWinRankList((int)WndRankTimeType.Weekly);
                    }
                    else if (curRankType == WndRankType.Follower)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestFollowerRankList((int)WndRankTimeType.Weekly);
                    }
                    else if (curRankType == WndRankType.Like)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestLikeRankList((int)WndRankTimeType.Weekly);
                    }
                    break;

                // The points board has no all-time request, and its all-time toggle is hidden, so
                // nothing is requested for it here.
                case "Tab_All":
                    curRankTimeType = WndRankTimeType.All;
                    if (curRankType == WndRankType.Win)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestWinRankList((int)WndRankTimeType.All);
                    }
                    else if (curRankType == WndRankType.Follower)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestFollowerRankList((int)WndRankTimeType.All);
                    }
                    else if (curRankType == WndRankType.Like)
                    {
                        BaseMgrSingleton<MgrRank>.Instance.RequestLikeRankList((int)WndRankTimeType.All);
                    }
                    break;
            }

            // Gain column headers are shown for daily and weekly and hidden for all time, matching
            // the rows' gain text.
            CommonFunction.SetObjActive(mono.Obj_TitleWinIncrease, !(curRankTimeType == WndRankTimeType.All));
            CommonFunction.SetObjActive(mono.Obj_TitleLikeIncrease, !(curRankTimeType == WndRankTimeType.All));
            CommonFunction.SetObjActive(mono.Obj_TitleFollowerIncrease, !(curRankTimeType == WndRankTimeType.All));
        }
    }

    /// <summary>
    /// Shows period toggles 0 through _index and hides the rest: -1 hides all, 1 shows Daily and
    /// Weekly, 2 shows all three.
    /// </summary>
    void TogTimeTypeListShow(int _index)
    {
        for (int i = 0; i < mono.Tog_RankTimeTypeList.Count; i++)
        {
            if(i <= _index)
            {
                CommonFunction.SetObjActive(mono.Tog_RankTimeTypeList[i].gameObject, true);
            }
            else
            {
                CommonFunction.SetObjActive(mono.Tog_RankTimeTypeList[i].gameObject, false);
            }

        }
        // When any toggle is visible, Daily becomes the selected period.
        if(_index != -1)
        {
            mono.Tog_RankTimeTypeList[0].isOn = true;
        }

        // With fewer than three visible toggles the all-time toggle is switched off, so a hidden
        // toggle never stays selected and the rows' check of it reads false.
        if(_index < 2)
        {
            mono.Tog_RankTimeTypeList[2].isOn = false;
        }
    }

    /// <summary>
    /// Draws the list stored in MgrRank under the board type and period index; both keys must
    /// already exist or the lookup fails. Existing rows are refilled, new ones are created from the
    /// prefab under the grid, and rows past the list's end are hidden. For example, 8 entries over
    /// 12 pooled rows hide rows 8 to 11.
    /// </summary>
    public void OnRefreshRankInfo(WndRankType _type, int _rankType)
    {
        List<RankInfo> _listInfo = BaseMgrSingleton<MgrRank>.Instance.dicRankList[_type][_rankType];

        int count = _listInfo.Count;
        int itemCount = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (i > itemCount - 1)
            {
                GameObject obj = CommonFunction.GetItemWnd(mono.Grid_Parents.gameObject, mono.Obj_prefabs.gameObject);
                SubWndRankItem item = new SubWndRankItem();

                item.Init(obj);
                item.SetData(_listInfo[i], i, _type, curRankTimeType);
                item.Show();

                list.Add(item);
            }
            else
            {
                list[i].SetData(_listInfo[i], i, _type, curRankTimeType);
                list[i].Show();
            }
        }
        for (int j = count; j < itemCount; j++)
        {
            list[j].Hide();
        }
    }
}
