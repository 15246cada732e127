/*
 * Shows a single user found by search, together with a follow button. WndSearch calls
 * SetInfoAndOpen when the search returns exactly one user. Both buttons close WndSearch, which
 * hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using IO.Operations;

public class SubWndSearchAccurateItem : BaseSubWndItem<WndSearchAccurateMono>
{
    private UserInfo info;

    /// <summary>
	/// 构造函数
	/// </summary>
	public SubWndSearchAccurateItem()
	{
	}

    /// <summary>
	/// 初始化界面控件及内部数据，不会每次打开界面都调用
	/// </summary>
	/// <param name="_baseWnd"></param>
	public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.Btn_Close, (go) =>
        {
            BaseWndSingleton<WndSearch, WndSearchMono>.Instance.OnClose();
        });
        CommonFunction.SetButtonClick(mono.Btn_Follow, OnFollowClick);
    }

    /// <summary>
    /// 打开界面时初始化相关数据 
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

    public void SetInfoAndOpen(UserInfo _info)
    {
        Show();
        info = _info;
        CommonFunction.SetText(mono.Txt_Name, _info.RoleName);
        CommonFunction.SetText(mono.Txt_Rank, CommonFunction.GetRankShowDes(_info.PlayerRanking));
        CommonFunction.SetIcon(mono.Img_Icon, _info.RoleIcon);
        CommonFunction.SetIcon(mono.Img_Rank, CommonFunction.GetRankIconName(_info.PlayerRanking));
        // The follow button is hidden when MgrMyRelation already reports a follow on this user's
        // id.
        CommonFunction.SetObjActive(mono.Btn_Follow, !BaseMgrSingleton<MgrMyRelation>.Instance.isFollow(_info.Id));
    }

    private void OnFollowClick(GameObject obj)
    {
        //发送关注请求
        BaseMgrSingleton<MgrMyRelation>.Instance.SetRelations(info.Id, RelationType.Follow, null);
        BaseWndSingleton<WndSearch, WndSearchMono>.Instance.OnClose();
    }
}
