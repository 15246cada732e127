/*
 * One scoreboard row. SetData copies a BattleResultInfo into icons and texts and decides which
 * action buttons appear. The click handlers then read the stored info to follow or like that
 * player. Rows are reused, so SetData resets every button before turning on the ones that apply.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class WndBattleResultItem : BaseSubWndItem<WndBattleResultItemMono>
{
	private BattleResultInfo _itemInfo;
    /// <summary>
    /// 传递出来的战斗数据
    /// </summary>
    /// <value>The get battle result info.</value>
    public BattleResultInfo GetBattleResultInfo
    {
        get
        {
            // Returns the info from the last SetData call, or null before the first call.
            return _itemInfo;
        }
    }

	#region 基础

	/// <summary>
	/// 初始化战斗记录界面节点
	/// </summary>
	/// <param name="_baseWnd">Base wnd.</param>
	public override void Init(GameObject _baseWnd)
	{
		base.Init(_baseWnd);


		CommonFunction.SetButtonClick(mono.followBtn, OnFollowBtnClick);
		CommonFunction.SetButtonClick(mono.niceBtn, OnNiceBtnClick);
		CommonFunction.SetButtonClick(mono.reportBtn, OnReportBtnClick);
	}

	/// <summary>
	/// 设置战斗信息 
	/// </summary>
	/// <param name="_info">Info.</param>
	public void SetData(BattleResultInfo _info,List<PlayPrivateData> _dataList,PlayPrivateData _dataInfo)
	{
		_itemInfo = _info;

		// The rank icon is looked up by the placing's digits, so placing 2 loads the icon named
		// "2".
		CommonFunction.SetIcon(mono.battleRank,_info.battleRank.ToString());
		// Null icon names are passed on as an empty string. The achievement icon further down has
		// no such branch, so when its name is null it keeps whatever an earlier SetData set.
		if (_info.heroIcon != null) {
			CommonFunction.SetIcon(mono.playerIcon,_info.heroIcon);
		} else {
			CommonFunction.SetIcon(mono.playerIcon,string.Empty);
		}
		CommonFunction.SetText(mono.playerName,_info.roleName);
		if (_info.skill1Icon != null) {
			CommonFunction.SetIcon(mono.playerSkill_1,_info.skill1Icon);
		} else {
			CommonFunction.SetIcon(mono.playerSkill_1,string.Empty);
		}
		if (_info.skill2Icon != null) {
			CommonFunction.SetIcon(mono.playerSkill_2,_info.skill2Icon);
		} else {
			CommonFunction.SetIcon(mono.playerSkill_2,string.Empty);
		}
		if (_info.skill3Icon != null) {
			CommonFunction.SetIcon(mono.playerSkill_3,_info.skill3Icon);
		} else {
			CommonFunction.SetIcon(mono.playerSkill_3,string.Empty);
		}
        if (_info.skillTfIcon != null)
        {
            CommonFunction.SetIcon(mono.playerSkill_tf, _info.skillTfIcon);
        }
        else
        {
            CommonFunction.SetIcon(mono.playerSkill_tf, string.Empty);
        }
        CommonFunction.SetText(mono.battleScoreText,_info.battleScore.ToString());
		CommonFunction.SetText(mono.battleKillNumText,_info.battleKillNum.ToString());
		CommonFunction.SetText(mono.battleBeKillNumText,_info.battleBeKillNum.ToString());
		CommonFunction.SetText(mono.battleAssistNumText,_info.battleAssistNum.ToString());
		if (_info.battleAchieveIcon != null) {
			CommonFunction.SetIcon(mono.achieveIcon,_info.battleAchieveIcon);
		}

		// All four controls start hidden, so a reused row never keeps another player's buttons.
		// The local player's row shows only the self label. Any other row gets the like button,
		// plus the follow button when that player is neither a team friend nor a robot. The report
		// button stays hidden.
		CommonFunction.SetObjActive(mono.followBtn,false);
		CommonFunction.SetObjActive(mono.niceBtn,false);
		CommonFunction.SetObjActive(mono.reportBtn,false);
		CommonFunction.SetObjActive(mono.selfText,false);
		if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id == _info.userId) {
			CommonFunction.SetObjActive(mono.selfText,true);

		} else {
			CommonFunction.SetObjActive(mono.niceBtn,true);
			TeamFriendInfo _teamFriend = BaseMgrSingleton<MgrTeam>.Instance.GetTeamFriendInfo (_info.userId);
			if (_teamFriend == null && !_dataInfo.playerCtrl.isRobot) {
				CommonFunction.SetObjActive(mono.followBtn,true);
			}
			
		}
    }
	/// <summary>
	/// 显示
	/// </summary>
	public override void Show()
	{
		base.Show();
	}

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Discard()
	{
		base.Discard();
	}

	#endregion


	/// <summary>
	/// 关注的点击事件
	/// </summary>
	/// <param name="_go"></param>
	private void OnFollowBtnClick(GameObject _go)
	{
		// Rows for the local player never act. The button is hidden before the request is sent, so
		// the same row cannot send it again until SetData shows the button anew.
		if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id == _itemInfo.userId) {
			return;
		}
		CommonFunction.SetObjActive(mono.followBtn,false);
		BaseMgrSingleton<MgrMyRelation>.Instance.SetRelations(_itemInfo.userId,IO.Operations.RelationType.Follow,null);
	}

	/// <summary>
	/// 赞的请求
	/// </summary>
	/// <param name="_go"></param>
	private void OnNiceBtnClick(GameObject _go)
	{
		// Uses the same self guard and hide-first order as the follow handler, so one like goes
		// out per SetData.
		if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id == _itemInfo.userId) {
			return;
		}
		CommonFunction.SetObjActive(mono.niceBtn,false);
		BaseMgrSingleton<MgrLike>.Instance.SendLikeInfo(_itemInfo.userId);
	}
	/// <summary>
	/// 举报的请求
	/// </summary>
	/// <param name="_go"></param>
	private void OnReportBtnClick(GameObject _go)
	{
	}

}
