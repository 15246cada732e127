/*
 * Builds the final scoreboard. SetDataInit sorts the players, finds the local player's placing,
 * ranks the three teams by total score, and fills one row per player plus a separate row for the
 * local player. Rows are kept in a dictionary by index and reused across calls, so OnInit must run
 * first to create the dictionary and the self row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndBattleResult : BaseWndSingleton<WndBattleResult, WndBattleResultMono>
{
	private WndBattleResultItem _selfItem;
	private Dictionary<int, WndBattleResultItem> _m_lItemDic = new Dictionary<int, WndBattleResultItem>();

	#region 基础

	public override void OnInit(GameObject _wnd)
	{
		base.OnInit(_wnd);
		_m_lItemDic = new Dictionary<int, WndBattleResultItem>();
		_selfItem = new WndBattleResultItem();
		_selfItem.Init(mono.selfItem.gameObject);

		CommonFunction.SetButtonClick(mono.returnBtn, OnReturnBtnClick);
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

	private void OnReturnBtnClick(GameObject obj)
	{
		OnClose();
	}

	/// <summary>
	/// 设置奖励的数据
	/// </summary>
	/// <param name="rewardCount">奖励砖石个数</param>
	public void SetRankReward(int rewardCount,int otherAddGold)
	{
        CommonFunction.SetText(mono.Txt_RewardCount, rewardCount.ToString());
        CommonFunction.SetText(mono.Txt_OtherAddGold,otherAddGold.ToString());
	}

	/// <summary>
	/// 设置战斗结算数据
	/// </summary>
	/// <param name="_dataList">Player private data list.</param>
	public void SetDataInit(List<PlayPrivateData> _dataList)
	{
		// Keys run from 0 to Count-1 because rows are added by index below, so this loop hides
		// every row. Rows past the new list's length stay hidden.
		for (int i = 0;i < _m_lItemDic.Count;i++)
		{
			_m_lItemDic[i].Hide();
		}
		int team0Score = 0;
		int team1Score = 0;
		int team2Score = 0;
		// Sorts the caller's list in place by PlayerScore, highest first. When scores are equal,
		// the lower ScoreArray[0] comes first: with both scores at 10, a player with 3 sorts
		// before one with 5.
		_dataList.Sort(
			delegate (PlayPrivateData a,PlayPrivateData b)
			{
				if (a.PlayerScore < b.PlayerScore) {
					return 1;
				} else if( a.PlayerScore == b.PlayerScore && a.ScoreArray[0] >= b.ScoreArray[0]){
					return a.ScoreArray[0] == b.ScoreArray[0] ? 0 : 1;
				}
				return - 1;
			}
		);
		int battleRank = 1;
		// battleRank becomes the local player's 1-based position in the sorted list, or Count+1 if
		// they are absent. When the player is found, MgrBattleTeam is asked to add each teammate
		// who is not the player, not a robot, and whose ID prints in fewer than 10 characters.
		foreach(PlayPrivateData player in _dataList)
		{
			if (player.PlayerID == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id) {
				int teamID = player.TeamID;
				foreach(PlayPrivateData mate in _dataList)
				{
					if (mate.TeamID == teamID && mate.PlayerID != BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id && !mate.isRobot && mate.PlayerID.ToString().Length < 10) {
						BaseMgrSingleton<MgrBattleTeam>.Instance.ReqAddBattleTeamFriend(mate.PlayerID);
					}
				}
                break;
            }
            battleRank++;
		}
		for (int i = 0; i < _dataList.Count; i++)
		{
			PlayPrivateData value = _dataList[i];
			if (value.TeamID == 0) {
				team0Score += value.PlayerScore;
			} else if (value.TeamID == 1) {
				team1Score += value.PlayerScore;
			} else if (value.TeamID == 2) {
				team2Score += value.PlayerScore;
			}
		}
		for (int i = 0; i < _dataList.Count; i++)
		{
			PlayPrivateData value = _dataList[i];
            if (value == null)
                continue;
			// A team ranks 1 only when strictly above both others and 3 only when strictly below
			// both, and every other case is 2. Totals 40, 40, 10 give teams 0 and 1 rank 2 and
			// team 2 rank 3. Any TeamID other than 0 or 1 is ranked as team 2.
			int teamRank = 0;
			if (value.TeamID == 0) {
				if (team0Score > team1Score && team0Score > team2Score) {
					teamRank = 1;
				} else if (team0Score < team1Score && team0Score < team2Score) {
					teamRank = 3;
				}else {
					teamRank = 2;
				}
			} else if (value.TeamID == 1) {
				if (team1Score > team0Score && team1Score > team2Score) {
					teamRank = 1;
				} else if (team1Score < team0Score && team1Score < team2Score) {
					teamRank = 3;
				}else {
					teamRank = 2;
				}
			} else {
				if (team2Score > team0Score && team2Score > team1Score) {
					teamRank = 1;
				} else if (team2Score < team0Score && team2Score < team1Score) {
					teamRank = 3;
				}else {
					teamRank = 2;
				}
			}
			BattleResultInfo info = new BattleResultInfo(teamRank,value);
			if (!_m_lItemDic.ContainsKey(i)) {
				GameObject go = CommonFunction.GetItemWnd(mono.itemGrid.gameObject,mono.itemPrefab.gameObject);
				go.SetActive(true);
				WndBattleResultItem tItem = new WndBattleResultItem();
				tItem.Init(go);
				tItem.SetData(info,_dataList,value);
				_m_lItemDic.Add(i,tItem);
			} else {
				_m_lItemDic[i].Show();
				_m_lItemDic[i].SetData(info,_dataList,value);
			}

			// The local player's row also fills the fixed self row and reports the result together
			// with battleRank.
			if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id == info.userId) {
				_selfItem.Show();
				_selfItem.SetData(info,_dataList,value);
				BaseMgrSingleton<MgrBattleResult>.Instance.ReqBattleAddResult(info,battleRank,value.player_5015_Value);
				Debug.Log("MgrTeam.Instance.teamList    " + BaseMgrSingleton<MgrTeam>.Instance.teamList.Count);
			}

		}

	}
}
