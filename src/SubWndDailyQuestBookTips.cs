/*
 * Shows the reward range of the activity box in a tips panel that its close button hides.
 * SetReward reads a list of at least four numbers: a coin range from entries 0 and 1, then hero
 * and skill counts from entries 2 and 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubWndDailyQuestBookTips :BaseSubWndItem<WndDailyQuestBookTipsMono>
{

    public SubWndDailyQuestBookTips() { }

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.Btn_Close,(obj)=> { this.Hide(); });
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void SetReward(List<int> showRewardList)
    {
        CommonFunction.SetText(mono.Txt_Coin, showRewardList[0] + "~" + showRewardList[1]);
        CommonFunction.SetText(mono.Txt_Hero, showRewardList[2].ToString());
        CommonFunction.SetText(mono.Txt_Skill, showRewardList[3].ToString());
        // For example [100, 200, 0, 3] shows "100~200", hides Obj_Hero and shows Obj_Skill and
        // Obj_Bg; Obj_Bg hides only when both counts are zero.
        CommonFunction.SetObjActive(mono.Obj_Hero, showRewardList[2] != 0);
        CommonFunction.SetObjActive(mono.Obj_Skill, showRewardList[3] != 0);
        CommonFunction.SetObjActive(mono.Obj_Bg, showRewardList[3] != 0 || showRewardList[2] != 0);
    }
}
