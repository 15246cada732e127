/*
 * Profile panel for any user. RefreshInfo stores the shown UserInfo in curUserInfo and fills in
 * the name, signature, icon, sex and rank. The follow and like counts arrive later through
 * MgrRelation and MgrLike callbacks. The follow, blacklist and cancel buttons send relation
 * changes through MgrMyRelation, and CheckBtnStatue then rebuilds which of them are visible.
 * Editing and the icon window apply only when curUserInfo is the logged-in user, while the
 * relation buttons show only for other users. The public wndMainList must be set before
 * RefreshInfo or the like buttons are used.
 */
using UnityEngine;
using IO.Operations;

public class SubWndPlayerMain :BaseSubWndItem<SubPlayerMainMono>
{	
	public SubWndPlayerMainList wndMainList;
	public UserInfo curUserInfo;
	public SubWndPlayerMain ()
	{
		
	}
	public override void Init (GameObject _baseWnd)
	{
		base.Init (_baseWnd);
		CommonFunction.SetButtonClick (mono.Btn_Edit, OnEditClick);
		CommonFunction.SetButtonClick (mono.Btn_Like,OnLikeClick);
		CommonFunction.SetButtonClick (mono.Btn_Follow, OnFollowClick);
		CommonFunction.SetButtonClick (mono.Btn_Black, OnBlackClick);
		CommonFunction.SetButtonClick (mono.Btn_CancelFollow, OnCancelClick);
		CommonFunction.SetButtonClick (mono.Btn_CancelBlack, OnCancelClick);
		CommonFunction.SetButtonClick (mono.Btn_Switch, OnSwitchClick);
		CommonFunction.SetButtonClick (mono.Btn_Lock, OnLockClick);
		CommonFunction.SetButtonClick (mono.Btn_LikeBtn, OnSendLikeClick);
        // The icon opens WndIcon only on the viewer's own profile and does nothing on anyone
        // else's. RefreshInfo must have set curUserInfo before the first click.
        CommonFunction.SetButtonClick(mono.icon.gameObject, obj =>
        {
            if (curUserInfo.Id != BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
                return;
            BaseWndSingleton<WndIcon, WndIconMono>.Instance.OnOpen();
        });
	}

	public override void Show ()
	{
		base.Show ();
	}
	
	public override void Hide ()
	{
		base.Hide ();
	}

	public void RefreshInfo(UserInfo _info){
		curUserInfo = _info;
		CommonFunction.SetObjActive (mono.Btn_Lock,false);
		CommonFunction.SetObjActive (mono.Btn_Switch, false);
		CommonFunction.SetObjActive (mono.Btn_Edit, _info.Id == BaseMgrSingleton<MgrLogin> .Instance.UserInfo.Id);
		CommonFunction.SetText (mono.Txt_Name, _info.RoleName);
		CommonFunction.SetText (mono.Txt_Signature, _info.RoleSign);
        CommonFunction.SetText(mono.Txt_ID, _info.UserName);
        CommonFunction.SetIcon(mono.icon, _info.RoleIcon);

		CommonFunction.SetObjActive (mono.Obj_Male, _info.userSex == UserSexType.Man);
		CommonFunction.SetObjActive (mono.Obj_Female, _info.userSex == UserSexType.Women);

		// GetCurRank may return null. In that case the rank name and icon keep whatever they
		// showed before.
		RefRank refrank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank (_info.PlayerRanking);
		if (refrank != null) {
			CommonFunction.SetText (mono.Txt_RankName, refrank.rankName);
			CommonFunction.SetIcon (mono.Img_RankIcon, refrank.rankIconName);
		}
		// These counts come from the relation lists that the request loads, so they update only
		// when its callback runs.
		BaseMgrSingleton<MgrRelation>.Instance.RequestRelations (_info.Id, delegate {
			CommonFunction.SetText (mono.Txt_FollowCount, BaseMgrSingleton<MgrRelation>.Instance.myRelationsList.Count.ToString ()); 
			CommonFunction.SetText (mono.Txt_FollowerCount, BaseMgrSingleton<MgrRelation>.Instance.otherRelationsList.Count.ToString ());             
		});
		BaseMgrSingleton<MgrLike>.Instance.RequestLikeInfo (_info.Id, delegate {
			CommonFunction.SetText(mono.Txt_LikeCount, BaseMgrSingleton<MgrLike>.Instance.GetLikeList(_info.Id).Count.ToString());
			wndMainList.SetData(BaseMgrSingleton<MgrLike>.Instance.GetLikeList(_info.Id));
		});
		// For other users all four buttons are first switched on, and CheckBtnStatue then hides
		// one button of each pair. On the user's own profile all four are hidden.
		if (_info.Id != BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id) {
			SetBtnActive (true);
			CheckBtnStatue ();
		} else {
			SetBtnActive(false);
		}
	}

	public void LikeRefresh(){
		CommonFunction.SetText(mono.Txt_LikeCount, BaseMgrSingleton<MgrLike>.Instance.GetLikeList(curUserInfo.Id).Count.ToString());
		wndMainList.SetData(BaseMgrSingleton<MgrLike>.Instance.GetLikeList(curUserInfo.Id));
	}

    /// <summary>
    /// Reads the logged-in user's icon rather than curUserInfo's. This matches the rule that the
    /// icon can be changed only on one's own profile.
    /// </summary>
    public void IconRefresh()
    {
        CommonFunction.SetIcon(mono.icon, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleIcon);
    }

	//信息编辑界面
	private void OnEditClick(GameObject obj){
		BaseWndSingleton<WndInfo,WndInfoMono>.Instance.OnOpen ();
	}

	#region  btn
	//关注操作
	private void OnFollowClick(GameObject obj){   
				
		BaseMgrSingleton<MgrMyRelation>.Instance.SetRelations (curUserInfo.Id, RelationType.Follow, delegate {
			CheckBtnStatue ();
		});
	}

	//拉黑操作
	private void OnBlackClick(GameObject obj){
		
		BaseMgrSingleton<MgrMyRelation>.Instance.SetRelations (curUserInfo.Id, RelationType.BlackList, delegate {
			CheckBtnStatue ();
		});
	}

	//取消关注 or 拉黑操作
	private void OnCancelClick(GameObject obj){
		
		// Both cancel buttons share this handler. Setting RelationType.None clears a follow and a
		// blacklist alike.
		BaseMgrSingleton<MgrMyRelation>.Instance.SetRelations (curUserInfo.Id, RelationType.None, delegate {
			CheckBtnStatue ();
		});
	}

	private void CheckBtnStatue(){
		// Each follow/cancel pair and each black/cancel pair shows exactly one button, based on
		// MgrMyRelation's current state. The counts are then reloaded through GetFollowCount and
		// GetFollowerCount.
		CommonFunction.SetObjActive (mono.Btn_Follow, !BaseMgrSingleton<MgrMyRelation>.Instance.isFollow (curUserInfo.Id));
		CommonFunction.SetObjActive (mono.Btn_Black, !BaseMgrSingleton<MgrMyRelation>.Instance.isBlack (curUserInfo.Id));
		CommonFunction.SetObjActive (mono.Btn_CancelFollow, BaseMgrSingleton<MgrMyRelation>.Instance.isFollow (curUserInfo.Id));
		CommonFunction.SetObjActive (mono.Btn_CancelBlack, BaseMgrSingleton<MgrMyRelation>.Instance.isBlack (curUserInfo.Id));
		BaseMgrSingleton<MgrRelation>.Instance.RequestRelations (curUserInfo.Id, delegate {
			CommonFunction.SetText (mono.Txt_FollowCount, BaseMgrSingleton<MgrRelation>.Instance.GetFollowCount ().ToString ());   
			CommonFunction.SetText (mono.Txt_FollowerCount, BaseMgrSingleton<MgrRelation>.Instance.GetFollowerCount ().ToString ());             
		});
	}

	private void SetBtnActive(bool isShow){
		CommonFunction.SetObjActive (mono.Btn_Follow, isShow);
		CommonFunction.SetObjActive (mono.Btn_Black, isShow);
		CommonFunction.SetObjActive (mono.Btn_CancelFollow, isShow);
		CommonFunction.SetObjActive (mono.Btn_CancelBlack, isShow);
	}

	//打开点赞单独界面界面
	private void OnLikeClick(GameObject obj){
		// Hides this panel and shows the like list in its place.
		Hide ();
		wndMainList.Show ();
	}
	private void OnSwitchClick(GameObject obj){
		
	}
	private void OnLockClick(GameObject obj){
		
	}
	//点赞操作
	private void OnSendLikeClick(GameObject obj){
		BaseMgrSingleton<MgrLike>.Instance.SendLikeInfo(curUserInfo.Id);
	}
	#endregion
}
