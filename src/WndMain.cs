/*
 * The main menu window. OnInit connects each button to a handler that opens another window or
 * starts a battle. Most window buttons register a UISetAnim delegate with MgrTimeDelegate, and the
 * task, rank and summon buttons check MgrFunctionClose inside that delegate before opening. The
 * battle buttons go through onCheckReConnect, which either offers to rejoin the last battle room
 * or asks MgrTeam for a new room; OnReConnectOp handles the player's answer. OnSetInfo and the
 * SetRedTog methods switch the red markers on the relation, task and mail buttons.
 */
using UnityEngine;

public class WndMain :BaseWndSingleton<WndMain,WndMainMono>
{
	public WndMain ()
	{
		
	}

	public override void OnInit (GameObject _wnd)
	{
		base.OnInit (_wnd);
		mono.isALLWnd = false;
		CommonFunction.SetButtonClick (mono.Btn_Chat, OnChatClick);
		CommonFunction.SetButtonClick (mono.Btn_Mail, OnMailClick);
		CommonFunction.SetButtonClick (mono.Btn_Relation, OnRelationClick);
		CommonFunction.SetButtonClick (mono.Btn_Setting, OnSettingClick);
		CommonFunction.SetButtonClick (mono.Btn_BattleSignle, OnBattleSignle);
		CommonFunction.SetButtonClick (mono.Btn_BattleTeam, OnBattleTeam);
        CommonFunction.SetButtonClick(mono.Btn_battleRobot,OnBattleRobot);
		CommonFunction.SetButtonClick (mono.Btn_Event, OnEventClick);
		CommonFunction.SetButtonClick (mono.Btn_Rank, OnRankClick);
		CommonFunction.SetButtonClick (mono.Btn_Summon, OnSummonClick);
		// The chat name label starts hidden until SetLastChatLable shows the first message.
		CommonFunction.SetObjActive (mono.Txt_ChatName.gameObject, false);
	}

	public override void OnOpen ()
	{
		base.OnOpen ();
	}

	public override void OnClose ()
	{
		base.OnClose ();
	}

	/// <summary>
	/// Each marker follows its manager's flag: new followers for relations, new rewards for tasks,
	/// and unread mail for the mailbox.
	/// </summary>
	public void OnSetInfo(){
		SetRedTogRelation(BaseMgrSingleton<MgrMyRelation>.Instance.isNewFollower());
		SetRedTogEvent (BaseMgrSingleton<MgrTasks> .Instance.IsHadNewReward());
		SetRedTogMail (BaseMgrSingleton<MgrMail>.Instance.isHadUnReadMail());
	}

	//打开留言板界面
	private void OnChatClick(GameObject obj){  
		BaseWndSingleton<WndChat,WndChatMono>.Instance.OnOpen ();
	}

	//打开邮箱界面
	private void OnMailClick(GameObject obj){
		// The window opens inside the delegate that MgrTimeDelegate receives with a 0.2 delay
		// argument. PlayAnim runs right after OnOpen.
		BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate (TimeDelegateType.UISetAnim,delegate{
			BaseWndSingleton<WndMail,WndMailMono>.Instance.OnOpen ();
			BaseWndSingleton<WndMail,WndMailMono>.Instance.PlayAnim();
		},0.2f,false);

	}

	//打开人际关系界面
	private void OnRelationClick(GameObject obj){
		BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate (TimeDelegateType.UISetAnim,delegate{ 
			// Relations for the logged-in user are requested first, and the relation window opens
			// only in that request's callback.
			BaseMgrSingleton<MgrMyRelation>.Instance.RequestRelations (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, delegate { 
				BaseWndSingleton<WndRelation, WndRelationMono>.Instance.OnOpen (); 
				BaseWndSingleton<WndRelation, WndRelationMono>.Instance.PlayAnim ();
			});
		},0.2f,false);
	}

	//打开设置界面
	private void OnSettingClick(GameObject obj){
		BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate (TimeDelegateType.UISetAnim,delegate{
			BaseWndSingleton<WndSetting,WndSettingMono>.Instance.OnOpen ();
			BaseWndSingleton<WndSetting,WndSettingMono>.Instance.PlayAnim ();
		},0.2f,false);
	}

	//打开游戏社区界面
	private void OnCommunityClick(GameObject obj){
		Debug.LogError("打开游戏社区！！！"+BaseMgrSingleton<MgrLogin>.Instance.getMIsLoggedIn().ToString());
		if (!BaseMgrSingleton<MgrLogin>.Instance.getMIsLoggedIn())
		{
			return;
		}

		BaseWndSingleton<WndCommunity,WndCommunityMono>.Instance.OnOpen ();
	
	}

	//打开单人版界面 1
	private void OnBattleSignle(GameObject obj){
		onCheckReConnect((int)FightType.SingleFight);
	}

	//打开多人版界面 2
	private void OnBattleTeam(GameObject obj){
		onCheckReConnect((int)FightType.TeamFight);
	}
	private void OnBattleRobot(GameObject obj){
		onCheckReConnect((int)FightType.RobotFight);
	}
	#region ****Connection

	private void onCheckReConnect(int _battleType)
	{
		// The battle flow runs only when the listener's IsOpenGuid is false or the user's
		// IsOpenGuid is not 1; otherwise the click does nothing.
		if (!MyIOPhotonListener.instance.IsOpenGuid ||
			BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid != 1) {
			BaseMgrSingleton<MgrTeam>.Instance.SetCurrBattleType (_battleType);

			// Reconnect is offered only when all of these hold: there is a recorded last battle,
			// it has a room name, it had more than one player, the type is not robot, and the time
			// window is still open. With LastBattleCreatedDate 1000, GameTimeSet 600 and
			// IgnoreReconnectTime 60, the limit is 1540. A serverTime of 1500 opens WndReConnect,
			// and 1600 requests a new room.
			if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleCreatedDate > 0 &&
				!string.IsNullOrEmpty (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomName) &&
				BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomPlayerNum > 1 &&
				_battleType != (int)FightType.RobotFight &&
				BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleCreatedDate + LaunchManager.instance.GameTimeSet - LaunchManager.instance.IgnoreReconnectTime > BaseMgrSingleton<MgrLogin>.Instance.serverTime) {

				BaseMgrSingleton<MgrTeam>.Instance.SetIsCanConnect (true);
				BaseWndSingleton<WndReConnect, WndReConnectMono>.Instance.OnOpen ();
			} else {
				BaseMgrSingleton<MgrTeam>.Instance.ReqTeamAddRoom ();
			}
		}
	}

	/// <summary>
	/// True rejoins the stored last room by name. False clears MgrTeam's can-connect flag, which
	/// was set before the prompt, and requests a new room instead.
	/// </summary>
	public void OnReConnectOp(bool _isReConnect)
	{
		if (_isReConnect) {
			LaunchManager.instance.JoinRoomWithName (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomName,
				true);
		} else {
			BaseMgrSingleton<MgrTeam>.Instance.SetIsCanConnect (false);
			BaseMgrSingleton<MgrTeam>.Instance.ReqTeamAddRoom ();
		}
	}
	#endregion

	//打开任务界面
	private void OnEventClick(GameObject obj){
		BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate (TimeDelegateType.UISetAnim,delegate{
			// The closed check runs inside the delayed delegate, so the hint appears after the
			// delay, not at the moment of the click.
			if (BaseMgrSingleton<MgrFunctionClose>.Instance.IsCloseTask) {
				CommonFunction.ShowHit ("该系统暂未开放，敬请期待");
				return;
			}
			BaseWndSingleton<WndDailyQuest,WndDailyQuestMono>.Instance.OnOpen ();
		},0.2f,false);
	}

	//打开反馈界面
	private void OnReportClick(GameObject obj){
		BaseWndSingleton<WndReport,WndReportMono>.Instance.OnOpen ();
	}

	//打开排行榜界面
	private void OnRankClick(GameObject obj){  
		BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate (TimeDelegateType.UISetAnim,delegate{
			if (BaseMgrSingleton<MgrFunctionClose>.Instance.IsCloseRank) {
				CommonFunction.ShowHit ("该系统暂未开放，敬请期待");
				return;
			}
			BaseWndSingleton<WndRank,WndRankMono>.Instance.OnOpen ();
			BaseWndSingleton<WndRank,WndRankMono>.Instance.PlayAnim();
		},0.2f,false);
	}

	//打开招募界面
	private void OnSummonClick(GameObject obj){
		BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate (TimeDelegateType.UISetAnim,delegate{
			if (BaseMgrSingleton<MgrFunctionClose>.Instance.IsCloseSummon) {
				CommonFunction.ShowHit ("该系统暂未开放，敬请期待");
				return;
			}
			BaseWndSingleton<WndSummon,WndSummonMono>.Instance.OnOpen ();
			BaseWndSingleton<WndSummon,WndSummonMono>.Instance.PlayAnim();
		},0.2f,false);
	}

	//显示最后的消息
	public void SetLastChatLable(ChatInfo _info){    
		// The first message switches the name label on, and it stays on after that.
		if (!mono.Txt_ChatName.gameObject.activeSelf) {
			CommonFunction.SetObjActive (mono.Txt_ChatName.gameObject, true);
		}
		CommonFunction.SetText (mono.Txt_ChatName, _info.sendName);   
		CommonFunction.SetText (mono.Txt_ChatContent, _info.sendMsg);
		// For invite messages, the raw content is replaced with the localized "BattleInvite" text.
		if(_info.sendType == IO.Operations.SendType.Invite)
		{
			CommonFunction.SetText (mono.Txt_ChatContent,BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("BattleInvite"));
		}
	}

	public void SetRedTogRelation(bool isShow)
	{
		CommonFunction.SetObjActive (mono.Obj_RedTogRelation, isShow);
	}

	public void SetRedTogEvent(bool isShow)
	{
		CommonFunction.SetObjActive (mono.Obj_RedTogEvent, isShow);
	}

	public void SetRedTogMail(bool isShow)
	{
		CommonFunction.SetObjActive (mono.Obj_RedTogMail, isShow);
	}
}
