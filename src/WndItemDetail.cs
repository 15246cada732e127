/*
 * Detail popup for either a reward item or a rank. Each SetInfoAndOpen overload opens the window
 * and fills the same name, description and icon fields from its source. A click anywhere on the
 * window closes it.
 */
using UnityEngine;

public class WndItemDetail : BaseWndSingleton<WndItemDetail, WndItemDetailMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        // The handler is on the window root, so any click on it closes the popup.
        CommonFunction.SetButtonClick(mono.gameObject, obj => 
            {
                OnClose();

            });
        
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Sets the info and open.
    /// </summary>
    /// <param name="_info">Info.</param>
    public void SetInfoAndOpen(RewardInfo _info)
    {
        OnOpen();

        // Reads through _info.refItem, so the reward has to carry its item reference.
        CommonFunction.SetText(mono.Txt_Name, _info.refItem.itemName);
        CommonFunction.SetText(mono.Txt_Des, _info.refItem.itemDescribe);
        CommonFunction.SetIcon(mono.Img_Icon, _info.refItem.itemIcon);


    }

    /// <summary>
    /// Sets the info and open.
    /// </summary>
    /// <param name="_refRank">Reference rank.</param>
    public void SetInfoAndOpen(RefRank _refRank)
    {
        OnOpen();

        CommonFunction.SetText(mono.Txt_Name, _refRank.rankName);
        CommonFunction.SetText(mono.Txt_Des, _refRank.rankDes);
        CommonFunction.SetIcon(mono.Img_Icon, _refRank.rankIconName);

    }

}
