/*
 * Fills a small tips panel for one reward item, showing its count and an icon picked by item id,
 * and hides the panel from its close button.
 */
using UnityEngine;

public class SubWndDailyQuestGiftTips : BaseSubWndItem<WndDailyQuestGiftTipsMono>
{

    public SubWndDailyQuestGiftTips() { }

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.Btn_Close, (obj) => { this.Hide(); });
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void SetInfo(ItemInfo _ItemInfo)
    {
        CommonFunction.SetText(mono.Txt_Count, _ItemInfo.count.ToString());

        // Every marker object is turned off first, so only the one chosen below stays active;
        // List_Obj needs at least three entries.
        for (int i = 0; i < mono.List_Obj.Count; i++)
        {
            CommonFunction.SetObjActive(mono.List_Obj[i], false);
        }

        // Id 5000 shows the skill piece icon and List_Obj[2]; 20000 shows the hero piece icon and
        // List_Obj[1]; 10000 or anything up to 1000 keeps the item icon and List_Obj[0].
        if (_ItemInfo.refItem.itemId > 1000 && _ItemInfo.refItem.itemId < 10000)
        {
            CommonFunction.SetIcon(mono.Img_Icon, "Icon_Skill_Piece");
            CommonFunction.SetObjActive(mono.List_Obj[2],true);
        }
        else if (_ItemInfo.refItem.itemId > 10000)
        {
            CommonFunction.SetIcon(mono.Img_Icon, "Icon_Hero_Piece");
            CommonFunction.SetObjActive(mono.List_Obj[1], true);
        }
        else
        {
            CommonFunction.SetIcon(mono.Img_Icon, _ItemInfo.refItem.itemIcon);
            CommonFunction.SetObjActive(mono.List_Obj[0], true);
        }

    }
}
