/*
 * One row of the leaderboard, showing position, name, icon and the figures for the chosen board.
 * SetData fills the row for a board type and time period and remembers the player's name. Clicking
 * the row plays a sound and asks MgrUser for that player's details by name; once they arrive, it
 * opens WndPlayer with them. WndRank pools and refills rows, so all per-row state lives in fields
 * set by SetData.
 */
using IO.Operations;
using UnityEngine;


public class SubWndRankItem : BaseSubWndItem<WndRankItemMono>
{
    /// <summary>
    /// Name from the last SetData. The click handler reads it at click time, so a reused row opens
    /// the player it currently shows.
    /// </summary>
    private string userName;
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        // Clearing existing listeners first keeps a single click handler on the button even if
        // Init runs again on the same object.
        _baseWnd.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        _baseWnd.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            // SOUND PLAY
            MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1.0f);

            RequestPlayerInfo(_baseWnd);
        });
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void SetData(RankInfo _info, int _index, WndRankType _type, WndRankTimeType _timeType)
    {
        // _index is zero-based, so the first entry is shown as 1.
        CommonFunction.SetText(mono.Txt_Number, (_index + 1).ToString());

        CommonFunction.SetText(mono.Txt_Name, _info.roleName);
        CommonFunction.SetIcon(mono.Img_Icon, _info.roleIcon);

        userName = _info.roleName;

        // The tier icon only appears on the tier board.
        CommonFunction.SetObjActive(mono.Img_RankIcon.gameObject, _type == WndRankType.Rank);

        switch (_type)
        {
            case WndRankType.Rank:
                CommonFunction.SetObjActive(mono.Txt_Increase.gameObject, false);
                CommonFunction.SetObjActive(mono.Txt_All.gameObject, false);
                CommonFunction.SetObjActive(mono.Txt_Rank.gameObject, true);
                // The tier board shows tier text and an icon derived from playerRanking instead of
                // number columns.
                CommonFunction.SetText(mono.Txt_Rank, CommonFunction.GetRankShowDes(_info.playerRanking));
                CommonFunction.SetIcon(mono.Img_RankIcon, CommonFunction.GetRankIconName(_info.playerRanking));
                break;
            case WndRankType.Point:
                {
                    CommonFunction.SetObjActive(mono.Txt_Increase.gameObject, _timeType != WndRankTimeType.All);
                    CommonFunction.SetObjActive(mono.Txt_All.gameObject, true);
                    CommonFunction.SetObjActive(mono.Txt_Rank.gameObject, false);

                    // Txt_Increase shows the daily or weekly gain and Txt_All the total. For all
                    // time the gain column is hidden, as on the other boards.
                    if (_timeType == WndRankTimeType.Daily)
                    {
                        CommonFunction.SetText(mono.Txt_Increase, _info.MaxDayScores.ToString());
                    }
                    else if (_timeType == WndRankTimeType.Weekly)
                    {
                        CommonFunction.SetText(mono.Txt_Increase, _info.MaxWeekScores.ToString());
                    }
                    CommonFunction.SetText(mono.Txt_All, _info.MaxScores.ToString());
                }
                break;
            case WndRankType.Win:
                {
                    // The gain column is hidden while the third period toggle in WndRank is on;
                    // this is read from that window rather than from _timeType.
                    CommonFunction.SetObjActive(mono.Txt_Increase.gameObject, !WndRank.Instance.mono.Tog_RankTimeTypeList[2].isOn);
                    CommonFunction.SetObjActive(mono.Txt_All.gameObject, true);
                    CommonFunction.SetObjActive(mono.Txt_Rank.gameObject, false);

                    if (_timeType == WndRankTimeType.Daily)
                    {
                        CommonFunction.SetText(mono.Txt_Increase, _info.MaxDayFirsts.ToString());
                    }
                    else if (_timeType == WndRankTimeType.Weekly)
                    {
                        CommonFunction.SetText(mono.Txt_Increase, _info.MaxWeekFirsts.ToString());
                    }
                    CommonFunction.SetText(mono.Txt_All, _info.MaxFirsts.ToString());
                }
                break;
            case WndRankType.Follower:
                {
                    CommonFunction.SetObjActive(mono.Txt_Increase.gameObject, !WndRank.Instance.mono.Tog_RankTimeTypeList[2].isOn);
                    CommonFunction.SetObjActive(mono.Txt_All.gameObject, true);
                    CommonFunction.SetObjActive(mono.Txt_Rank.gameObject, false);

                    if (_timeType == WndRankTimeType.Daily)
                    {
                        CommonFunction.SetText(mono.Txt_Increase, _info.MaxDayFollower.ToString());
                    }
                    else if (_timeType == WndRankTimeType.Weekly)
                    {
                        CommonFunction.SetText(mono.Txt_Increase, _info.MaxWeekFollower.ToString());
                    }
                    CommonFunction.SetText(mono.Txt_All, _info.MaxFollower.ToString());
                }
                break;
            case WndRankType.Like:
                {
                    CommonFunction.SetObjActive(mono.Txt_Increase.gameObject, !WndRank.Instance.mono.Tog_RankTimeTypeList[2].isOn);
                    CommonFunction.SetObjActive(mono.Txt_All.gameObject, true);
                    CommonFunction.SetObjActive(mono.Txt_Rank.gameObject, false);

                    if (_timeType == WndRankTimeType.Daily)
                    {
                        CommonFunction.SetText(mono.Txt_Increase, _info.MaxDayLike.ToString());
                    }
                    else
                    {
                        CommonFunction.SetText(mono.Txt_Increase, _info.MaxWeekLike.ToString());
                    }
                    CommonFunction.SetText(mono.Txt_All, _info.MaxLike.ToString());
                }
                break;
        }

    }

    private void RequestPlayerInfo(GameObject _obj)
    {
        // The lookup is by name, and the result is read from MgrUser's curSearchUserInfo when the
        // callback runs.
        BaseMgrSingleton<MgrUser>.Instance.RequestUserInfo(userName, () =>
        {
            WndPlayer.Instance.SetInfo(BaseMgrSingleton<MgrUser>.Instance.curSearchUserInfo);
        });
    }
}
