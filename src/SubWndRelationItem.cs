/*
 * Fills one pooled row of the relation list and opens that player's profile when the row is
 * clicked. WndRelation calls Init once per row, then SetData every time it redraws, which may be
 * for a different tab than before. SetData stores the role name that the click handler later sends
 * to MgrUser.RequestUserInfo. When that request finishes, its callback passes MgrUser's
 * curSearchUserInfo to WndPlayer.
 */
using UnityEngine;
using UnityEngine.UI;
using IO.Operations;

/*
 * 玩家列表界面通用子界面 
 */
public class SubWndRelationItem : BaseSubWndItem<WndRelationItemMono>
{
    /// <summary>
    /// 查看玩家详细信息需要的玩家name
    /// </summary>
    private string OtherUserRoleName;
    /// <summary>
    /// 查看玩家详细信息需要的玩家Id
    /// </summary>
    private int OtherUserId;

	/// <summary>
	/// 构造函数
	/// </summary>
	public SubWndRelationItem()
	{
	}

    /// <summary>
    /// 初始化界面控件及内部数据，不会每次打开界面都调用
    /// </summary>
    /// <param name="_baseWnd"></param>
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        // Existing listeners are cleared first, so calling Init again on the same object does not
        // stack click handlers or fire duplicate requests.
        _baseWnd.GetComponent<Button>().onClick.RemoveAllListeners();
        _baseWnd.GetComponent<Button>().onClick.AddListener(() =>
        {
            //播放按钮音效
            MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1);
            OnShowPlayerInfo(_baseWnd);
        });
    }

    /// <summary>
    /// 打开界面时 初始化相关数据 
    /// </summary>
    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// 界面显示时关闭时做一些界面控制或数据的清理
    /// </summary>
    public override void Hide()
    {
		base.Hide();
	}

	/// <summary>
	/// 销毁界面元素
	/// </summary>
	public override void Discard()
	{
		base.Discard();
	}


    /// <summary>
    /// 设置列表数据
    /// </summary>
    /// <param name="_info"></param>
    /// <param name="_wndType"></param>
    public void SetData(RelationInfo _info, WndRelationType _wndType)
    {
        // The follow and blacklist tabs read the other side's fields; the follower branch below
        // overwrites these values with RoleName and UserId.
        OtherUserRoleName = _info.otherRoleName;
        OtherUserId = _info.otherUserId;
        CommonFunction.SetText(mono.Txt_Name, _info.otherRoleName);
        string _rank = CommonFunction.GetRankShowDes(_info.playerRanking);
        CommonFunction.SetText(mono.Txt_Rank, _rank);
        // All five markers are switched off first because rows are reused across tabs. A row that
        // showed a blacklist marker must not keep it when it is redrawn for the follow tab. The
        // SEARCH type matches no branch, so it ends with every marker hidden.
        CommonFunction.SetObjActive(mono.Obj_BlackList, false);
        CommonFunction.SetObjActive(mono.Obj_Both, false);
        CommonFunction.SetObjActive(mono.Obj_NewFollower, false);
        CommonFunction.SetObjActive(mono.Obj_Follow, false);
        CommonFunction.SetObjActive(mono.Obj_Follower, false);
        CommonFunction.SetIcon(mono.Img_Icon, _info.playerIcon);
        RelationType _otherType = _info.relationType;
        //关注列表
        if (_wndType == WndRelationType.FOLLOW)
        {
            // A true answer means the relation is mutual, so the Both marker replaces the plain
            // Follow marker; exactly one of the two is shown.
            bool _isBoth = BaseMgrSingleton<MgrMyRelation>.Instance.GetOtherRelations(_otherType);
            CommonFunction.SetObjActive(mono.Obj_Follow, !_isBoth);
            CommonFunction.SetObjActive(mono.Obj_Both, _isBoth);
        }
        //关注者列表
        else if (_wndType == WndRelationType.FOLLOWER)
        {
            OtherUserRoleName = _info.RoleName;
            OtherUserId = _info.UserId;
            CommonFunction.SetText(mono.Txt_Name, _info.RoleName);
            bool _isBoth = BaseMgrSingleton<MgrMyRelation>.Instance.GetMyRelations(_info.UserId, _otherType);
            CommonFunction.SetObjActive(mono.Obj_Follower, !_isBoth);
            CommonFunction.SetObjActive(mono.Obj_Both, _isBoth);
            // The new-follower badge appears only when isRead equals 0; any other value hides it.
            CommonFunction.SetObjActive(mono.Obj_NewFollower, _info.isRead == 0);
        }
        //黑名单
        else if (_wndType == WndRelationType.BLACKLIST)
        {
            CommonFunction.SetObjActive(mono.Obj_BlackList, true);
        }
    }

    /// <summary>
    /// 显示玩家信息
    /// </summary>
    /// <param name="obj"></param>
    private void OnShowPlayerInfo(GameObject obj)
    {
        // The request is keyed by role name, not by id. The profile is filled from MgrUser's
        // curSearchUserInfo only inside the callback, after the request completes.
        BaseMgrSingleton<MgrUser>.Instance.RequestUserInfo(OtherUserRoleName, () =>
        {
            BaseWndSingleton<WndPlayer, WndPlayerMono>.Instance.SetInfo(BaseMgrSingleton<MgrUser>.Instance.curSearchUserInfo);
        });
    }
}
