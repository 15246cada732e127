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
		for (int i = 0;i < _m_lItemDic.Count;i++)
		{
			_m_lItemDic[i].Hide();
		}
		int tt0Score = 0;
		int tt1Score = 0;
		int tt2Score = 0;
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
		foreach(PlayPrivateData iii in _dataList)
		{
			if (iii.PlayerID == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id) {
				int teamID = iii.TeamID;
				foreach(PlayPrivateData _value in _dataList)
				{
					if (_value.TeamID == teamID && _value.PlayerID != BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id && _value.isRobot == false && _value.PlayerID.ToString().Length < 10) {
						BaseMgrSingleton<MgrBattleTeam>.Instance.ReqAddBattleTeamFriend(_value.PlayerID);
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
				tt0Score += value.PlayerScore;
			} else if (value.TeamID == 1) {
				tt1Score += value.PlayerScore;
			} else if (value.TeamID == 2) {
				tt2Score += value.PlayerScore;
			}
		}
		for (int i = 0; i < _dataList.Count; i++)
		{
			PlayPrivateData value = _dataList[i];
            if (value == null)
                continue;
			int tRank = 0;
			if (value.TeamID == 0) {
				if (tt0Score > tt1Score && tt0Score > tt2Score) {
					tRank = 1;
				} else if (tt0Score < tt1Score && tt0Score < tt2Score) {
					tRank = 3;
				}else {
					tRank = 2;
				}
			} else if (value.TeamID == 1) {
				if (tt1Score > tt0Score && tt1Score > tt2Score) {
					tRank = 1;
				} else if (tt1Score < tt0Score && tt1Score < tt2Score) {
					tRank = 3;
				}else {
					tRank = 2;
				}
			} else {
				if (tt2Score > tt0Score && tt2Score > tt1Score) {
					tRank = 1;
				} else if (tt2Score < tt0Score && tt2Score < tt1Score) {
					tRank = 3;
				}else {
					tRank = 2;
				}
			}
			BattleResultInfo info = new BattleResultInfo(tRank,value);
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

			if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id == info.userId) {
				_selfItem.Show();
				_selfItem.SetData(info,_dataList,value);
				BaseMgrSingleton<MgrBattleResult>.Instance.ReqBattleAddResult(info,battleRank,value.player_5015_Value);
				Debug.Log("MgrTeam.Instance.teamList    " + BaseMgrSingleton<MgrTeam>.Instance.teamList.Count);
			}

		}

	}
}
