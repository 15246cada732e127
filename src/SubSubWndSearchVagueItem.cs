/*
 * One search-result row showing a player's name, tier and icon, with a follow button that appears
 * only when the player is not yet followed.
 */
using IO.Operations;
using UnityEngine;

public class SubSubWndSearchVagueItem : BaseSubWndItem<WndSearchVagueItemMono>
{
    UserInfo info;
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.Btn_select, OnClick);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {

        base.Hide();
    }

    public void SetData(UserInfo _info)
    {
        info = _info;
        CommonFunction.SetText(mono.Txt_Name, _info.RoleName);
        CommonFunction.SetText(mono.Txt_Rank, CommonFunction.GetRankShowDes(_info.PlayerRanking));
        CommonFunction.SetIcon(mono.Img_Icon, _info.RoleIcon);

        // The tier icon comes from the RefRankList row for the player's ranking.
        RefRank _rank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(_info.PlayerRanking);
        CommonFunction.SetIcon(mono.Img_Rank, _rank.rankIconName);

        CommonFunction.SetObjActive(mono.Btn_select, !BaseMgrSingleton<MgrMyRelation>.Instance.isFollow(_info.Id));
    }

    void OnClick(UnityEngine.GameObject obj)
    {
        // The follow is sent with no callback, and the button is hidden at once without waiting
        // for a reply.
        BaseMgrSingleton<MgrMyRelation>.Instance.SetRelations(info.Id, RelationType.Follow, null);

        CommonFunction.SetObjActive(mono.Btn_select, false);
    }
}
