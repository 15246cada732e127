/*
 * Shows one tier of the ranking table for a player: its icon, name, gold reward, star rules,
 * protection-score progress and how many of its stars the player holds. SetInfoAndShow records the
 * player's own ranking and whether the player is the logged-in user, then draws their tier. The
 * arrow buttons step to lower or higher tiers through RefRankList and redraw. Each viewed tier is
 * compared with the player's own, so curRank changes while userRank stays fixed until the next
 * SetInfoAndShow.
 */
using DG.Tweening;
using IO.Operations;
using UnityEngine;


public class SubWndPlayerRank : BaseSubWndItem<SubPlayerRankMono>
{
    /// <summary>
    /// Tier currently on screen. The arrow and point buttons read it, so RefreshCurRankInfo must
    /// have set it before they are clicked.
    /// </summary>
    RefRank curRank;
    /// <summary>
    /// The player's raw ranking value, used to look up their own tier on every redraw.
    /// </summary>
    int userRank;
    RefRank userRefRank;
    /// <summary>
    /// True when the shown player is the logged-in user; only then is a protection score shown,
    /// otherwise 0.
    /// </summary>
    bool isSelf;
    public override void Init(UnityEngine.GameObject _baseWnd)
    {
        base.Init(_baseWnd);

        CommonFunction.SetButtonClick(mono.Btn_Left,
            (GameObject obj) =>
            {
                // At the lowest tier the lookup yields null and the view stays as it is.
                RefRank _down = BaseRefDataSingleton<RefRankList>.Instance.GetDownLevelRank(curRank.levelRank);
                if (_down != null)
                {
                    RefreshCurRankInfo(_down);
                }
            }
            );

        CommonFunction.SetButtonClick(mono.Btn_Right,
            (GameObject obj) =>
            {
                RefRank _up = BaseRefDataSingleton<RefRankList>.Instance.GetUpLevelRank(curRank.levelRank);
                if (_up != null)
                {
                    RefreshCurRankInfo(_up);
                }
            }
            );

        CommonFunction.SetButtonClick(mono.Btn_Point,
            (GameObject obj) =>
            {
                WndItemDetail.Instance.SetInfoAndOpen(curRank);
            }
            );

        CommonFunction.SetButtonClick(mono.Btn_Rule,
            (GameObject obj) =>
            {
                CommonFunction.SetObjActive(mono.Panel_Rule, true);
            }
            );

        CommonFunction.SetButtonClick(mono.Btn_Reward,
            (GameObject obj) =>
            {
                CommonFunction.SetObjActive(mono.Panel_Reward, true);
            }
            );

    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {

        base.Hide();
    }

    public void SetInfoAndShow(UserInfo _curUser)
    {
        Show();

        RefRank curRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(_curUser.PlayerRanking);
        // When the ranking has no tier row, an error is logged, the arrows are hidden and nothing
        // is drawn, leaving userRank and isSelf from the previous call.
        if (curRank == null)
        {
            DebugGame.LogError("RefRankList表格没有这个排行数据   " + _curUser.PlayerRanking);
            CommonFunction.SetObjActive(mono.Btn_Left, false);
            CommonFunction.SetObjActive(mono.Btn_Right, false);
            return;
        }

        userRank = _curUser.PlayerRanking;
        userRefRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(userRank);
        isSelf = _curUser.Id == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id;

        RefreshCurRankInfo(curRank);
    }

    void RefreshCurRankInfo(RefRank _curRank)
    {
        // Each arrow is hidden when no tier exists in that direction.
        CommonFunction.SetObjActive(
            mono.Btn_Left,
            !(BaseRefDataSingleton<RefRankList>.Instance.GetDownLevelRank(_curRank.levelRank) == null)
            );

        CommonFunction.SetObjActive(
            mono.Btn_Right,
            !(BaseRefDataSingleton<RefRankList>.Instance.GetUpLevelRank(_curRank.levelRank) == null)
            );

        curRank = _curRank;
        CommonFunction.SetIcon(mono.icon, _curRank.rankIconName);
        CommonFunction.SetText(mono.Txt_Name, _curRank.rankName);

        // rankRewards is split on ':' and only its first part is shown as the gold amount.
        string[] rewardList = _curRank.rankRewards.Split(':');
        for (int i = 0; i < rewardList.Length; i++)
        {
            CommonFunction.SetText(mono.Txt_Gold, rewardList[0]);
        }
        int curProtectScore = isSelf ? BaseMgrSingleton<MgrLogin>.Instance.UserInfo.ProtectScore : 0;

        CommonFunction.SetText(mono.Txt_ProtectScore, curProtectScore.ToString());
        CommonFunction.SetText(mono.Txt_EnableProtectScore, _curRank.updateProtectScore.ToString());
        // Fill fraction of the progress ring; for example, 30 of 120 gives 0.25.
        mono.Img_CirCle.fillAmount = (float)curProtectScore / _curRank.updateProtectScore;

        // Exactly one star layout is active, the one at index starCount - 3. A five-star tier
        // shows Obj_Star[2], so layouts start at three stars.
        for (int i = 0; i < mono.Obj_Star.Count; i++)
        {
            CommonFunction.SetObjActive(mono.Obj_Star[i], _curRank.starCount - 3 == i);
        }

        CommonFunction.SetText(mono.Txt_RankRule, _curRank.rankDes);
        CommonFunction.SetText(mono.Txt_MinRank, _curRank.addStarRank.ToString());
        CommonFunction.SetText(mono.Txt_MaxRank, _curRank.deletStarRank.ToString());

        // The player's own tier, looked up again on each redraw so the viewed tier can be compared
        // with it.
        RefRank _userRankData = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(userRank);

        // Marks the tier the player currently holds.
        CommonFunction.SetObjActive(mono.Obj_CurRank, _userRankData.levelRank == _curRank.levelRank);

        // Lights the slots of the layout matching this tier's star count. On the player's own tier
        // the first curStarCount slots are lit (curStarCount 2 lights slots 0 and 1). Tiers above
        // the player's are all dark and tiers below are all lit. Star counts outside 3 to 6 leave
        // every list untouched.
        switch (_curRank.starCount)
        {
            case 3:
                for (int i = 0; i < mono.Obj_Star3List.Count; i++)
                {
                    if (_userRankData.levelRank == _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star3List[i], (_userRankData.curStarCount - 1) >= i);
                    }
                    else if (_userRankData.levelRank < _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star3List[i], false);
                    }
                    else if (_userRankData.levelRank > _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star3List[i], true);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < mono.Obj_Star4List.Count; i++)
                {
                    if (_userRankData.levelRank == _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star4List[i], (_userRankData.curStarCount - 1) >= i);
                    }
                    else if (_userRankData.levelRank < _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star4List[i], false);
                    }
                    else if (_userRankData.levelRank > _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star4List[i], true);
                    }
                }
                break;
            case 5:
                for (int i = 0; i < mono.Obj_Star5List.Count; i++)
                {
                    if (_userRankData.levelRank == _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star5List[i], (_userRankData.curStarCount - 1) >= i);
                    }
                    else if (_userRankData.levelRank < _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star5List[i], false);
                    }
                    else if (_userRankData.levelRank > _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star5List[i], true);
                    }
                }
                break;
            case 6:
                for (int i = 0; i < mono.Obj_Star6List.Count; i++)
                {
                    if (_userRankData.levelRank == _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star6List[i], (_userRankData.curStarCount - 1) >= i);
                    }
                    else if (_userRankData.levelRank < _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star6List[i], false);
                    }
                    else if (_userRankData.levelRank > _curRank.levelRank)
                    {
                        CommonFunction.SetObjActive(mono.Obj_Star6List[i], true);
                    }
                }
                break;
        }
    }
}
