/*
 * Post-battle rank screen. It shows the player's rank tier, protect-score ring and stars, works
 * out a placing for the finished match, and hands the player list to WndBattleResult on close.
 * SetAfterBattleInfo stores the list that OnClose forwards, so it must run before the window
 * closes. The ring either jumps to the new ratio or, when RefreshCurRankInfo gets init false, is
 * eased there by update through the shared slider, curValue and isStartLerp.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class WndBattleEnd : BaseWndSingleton<WndBattleEnd, WndBattleEndMono>
{
    RefRank curRankInfo;//当前保级排名
    float slider;
    float curValue;
    bool isStartLerp = false;

    List<PlayPrivateData> allPlayerDataList = new List<PlayPrivateData>();
    #region UI处理
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.Btn_Close, (GameObject obj) => { OnClose(); });
    }

    public override void OnOpen()
    {
        base.OnOpen();

        SetCurRank();
    }

    public override void OnClose()
    {
        base.OnClose();

        // The result window is opened before its data is set. The lerp flag is cleared so that a
        // half-finished ring animation does not continue on the next update.
        BaseWndSingleton<WndBattleResult, WndBattleResultMono>.Instance.OnOpen();
        BaseWndSingleton<WndBattleResult, WndBattleResultMono>.Instance.SetDataInit(allPlayerDataList);
        isStartLerp = false;
    }
    #endregion

    #region 保段数据处理
    /// <summary>
    /// 设置当前保级排名信息
    /// </summary>
    public void SetCurRank()
    {
        RefreshCurRankInfo(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking);
    }

    /// <summary>
    /// 设置战斗结算数据
    /// </summary>
	/// <param name="_allPlayerDataList">Player private data list.</param>

    public void SetAfterBattleInfo(List<PlayPrivateData> _allPlayerDataList)
    {
        allPlayerDataList = _allPlayerDataList;

		// Keys 0, 1 and 2 are seeded so those teams can be summed. Any other TeamID throws
		// KeyNotFoundException at the += below.
		Dictionary<int, int> teamScores = new Dictionary<int, int>();
		teamScores.Add(0, 0);
		teamScores.Add(1, 0);
		teamScores.Add (2, 0);
		int maxScore = 0;
		PlayPrivateData myPlayer = null;
		int _battleRank = 1;
		for(int i = 0; i < allPlayerDataList.Count; i ++)
		{
			PlayPrivateData player = allPlayerDataList [i];
			if (maxScore < player.PlayerScore) {
				maxScore = player.PlayerScore;
			}
			if (player.PlayerID == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id) {
				myPlayer = player;
			}

			teamScores [player.TeamID] += player.PlayerScore;
		}


		//重新匹配一下队伍保段数值
		List<KeyValuePair<int, int> > teamScoreList = new List<KeyValuePair<int, int>>(teamScores);
		teamScoreList.Sort(
			delegate (KeyValuePair<int, int> s1, KeyValuePair<int, int> s2)
			{
					return -s1.Value.CompareTo(s2.Value);
			}
		);
		// The placing is one plus the number of teams ranked ahead of the local player's team. For
		// totals {0:30, 1:50, 2:10} with the player on team 0, the order is 1, 0, 2 and the
		// placing is 2. List.Sort is not stable, so teams with equal totals may come out in either
		// order.
		foreach (KeyValuePair<int, int> item in teamScoreList)
		{
			if (item.Key == myPlayer.TeamID) {
				break;
			}
			_battleRank++;
		}

		// A player whose own score matches or beats every individual score gets placing 1 whatever
		// the team order. In the example above, a team-0 player with the top personal score is
		// placed 1.
		if (maxScore <= myPlayer.PlayerScore) {
			_battleRank = 1;
		}

        // The request is deferred through MgrTimeDelegate, and the battle type is checked only
        // when the callback runs, so only single fights report the placing.
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginCommonTimeDelegate(() =>
        {
            if (BaseMgrSingleton<MgrTeam>.Instance.GetCurrBattleType() == (int)FightType.SingleFight)
                BaseMgrSingleton<MgrBattleResult>.Instance.RequestBattlerResult(_battleRank);
        }, 1, false);
    }

    /// <summary>
    /// 设置增加保段积分
    /// </summary>
    public void SetAddProtectScore(int addScore)
    {
        CommonFunction.SetText(mono.Txt_AddProtectPoint, "+" + addScore);
    }

    /// <summary>
    /// 刷新当前段位信息
    /// </summary>
    public void RefreshCurRankInfo(int _curRank, bool init = true)
    {
        curRankInfo = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(_curRank);

        if (curRankInfo == null)
        {
            DebugGame.LogError("RefRankList表格没有这个排行数据   " + _curRank);
            return;
        }
        CommonFunction.SetIcon(mono.Img_RankIcon, curRankInfo.rankIconName);
        CommonFunction.SetText(mono.Txt_Rank, curRankInfo.rankName);
        CommonFunction.SetText(mono.Txt_MaxProtectPoint, curRankInfo.updateProtectScore.ToString());

        CommonFunction.SetText(mono.Txt_CurProtectPoint, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.ProtectScore.ToString());

        // This ratio drives the ring: ProtectScore 30 against updateProtectScore 100 gives 0.3. A
        // zero threshold gives infinity or NaN, because float division does not throw.
        slider = (float)BaseMgrSingleton<MgrLogin>.Instance.UserInfo.ProtectScore / (float)curRankInfo.updateProtectScore;
        if (init)
        {
            mono.Img_Circle_Silder.fillAmount = slider;
        }
        else{
            OnSliderChange(mono.Img_Circle_Silder.fillAmount);
        }


        // Exactly one star frame is shown, picked by starCount minus 3, so starCount values 3 to 6
        // map to entries 0 to 3.
        for (int i = 0;i<mono.Obj_StarList.Count;i++)
        {
            CommonFunction.SetObjActive(mono.Obj_StarList[i], (curRankInfo.starCount - 3 ==i));
        }

        // Inside that frame the first curStarCount stars are lit. For example, starCount 4 with
        // curStarCount 2 lights entries 0 and 1 of Obj_FourStarList. Any other starCount leaves
        // every star list unchanged.
        switch (curRankInfo.starCount)
        {
            case 3:
                for (int i = 0; i < mono.Obj_ThreeStarList.Count; i++)
                {
                    CommonFunction.SetObjActive(mono.Obj_ThreeStarList[i], (curRankInfo.curStarCount - 1 >= i));
                }
                break;
            case 4:
                for (int i = 0; i < mono.Obj_FourStarList.Count; i++)
                {
                    CommonFunction.SetObjActive(mono.Obj_FourStarList[i], (curRankInfo.curStarCount - 1 >= i));
                }
                break;
            case 5:
                for (int i = 0; i < mono.Obj_FiveStarList.Count; i++)
                {

                    CommonFunction.SetObjActive(mono.Obj_FiveStarList[i], (curRankInfo.curStarCount - 1 >= i));
                }
                break;
            case 6:
                for (int i = 0; i < mono.Obj_SixStarList.Count; i++)
                {
                    CommonFunction.SetObjActive(mono.Obj_SixStarList[i], (curRankInfo.curStarCount - 1 >= i));
                }
                break;
        }
        
    }
    #endregion

    private void OnSliderChange(float value)
    {

        curValue = value;
        isStartLerp = true;
    }

    /// <summary>
    /// Each call moves the ring by deltaTime*3 of the remaining distance. Easing from 0 toward 0.5
    /// with deltaTime 0.02 reaches 0.03. The easing stops once the ring is within 0.01 of the
    /// target and leaves that last value in place.
    /// </summary>
    public void update()
    {
        if(isStartLerp)
        {
            curValue = Mathf.Lerp(curValue, slider, Time.deltaTime * 3);
            mono.Img_Circle_Silder.fillAmount = curValue;
            if (Mathf.Abs(mono.Img_Circle_Silder.fillAmount - slider) <= 0.01f)
            {
                isStartLerp = false;
            }
        }
    }
}
