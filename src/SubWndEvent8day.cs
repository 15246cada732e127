/*
 * Shows the eight-day sign-in event as a page of item cells. The panel makes one
 * SubWndEvent8DayItem per cell in its mono at Init, and each Show picks a page from the user's
 * EventEightDaySign count and passes each cell its slot and page. A cell turns that into a day
 * index, draws it from RefEventEightDayList, and on click either shows a hint or asks MgrEvent for
 * that day's reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubWndEvent8day : BaseSubWndItem<WndEvent8dayMono>
{

    private List<SubWndEvent8DayItem> itemList;

    public SubWndEvent8day() { }

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);

        // Cells are built once here; Show relies on Init having run.
        itemList = new List<SubWndEvent8DayItem>();

        for (int i = 0; i < mono.itemList.Count; i++)
        {
            SubWndEvent8DayItem tmpItem = new SubWndEvent8DayItem();
            tmpItem.Init(mono.itemList[i].gameObject);
            itemList.Add(tmpItem);
        }
    }

    public override void Show()
    {
        base.Show();

        int curSignNum = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.EventEightDaySign;

        // Integer division picks the page: a sign count of 10 gives page 1, so cells cover days 8
        // onward.
        int showPage = curSignNum / 8;

        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetData(i, showPage);
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

}

public class SubWndEvent8DayItem : BaseSubWndItem<WndEvent8dayItemMono>
{
    /// <summary>
    /// Absolute day index, page * 8 + slot; the click handler reads it.
    /// </summary>
    private int index;

    private RefEventEightDay refEightDay;

    public SubWndEvent8DayItem() { }

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);

        CommonFunction.SetButtonClick(mono.gameObject, (obj) =>
         {
             // Without a pending sign, days below the sign count report already signed and later
             // days report not yet; only with a pending sign is the request sent for this cell's
             // index.
             if (!BaseMgrSingleton<MgrEvent>.Instance.IsHadNewSign())
             {
                 if (index < BaseMgrSingleton<MgrLogin>.Instance.UserInfo.EventEightDaySign)
                 {
                     CommonFunction.ShowHit("todayHadSign");
                 }
                 else
                 {
                     CommonFunction.ShowHit("TodayCannotSign");
                 }
                 return;
             }

             BaseMgrSingleton<MgrEvent>.Instance.RequestEightDaySignReward(index);
         });
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void SetData(int _index, int _page)
    {
        index = _page * 8 + _index;

        refEightDay = BaseRefDataSingleton<RefEventEightDayList>.Instance.GetDayById(index);

        // Days below the sign count are masked as done: with count 10, day 9 is masked and day 10
        // is not.
        CommonFunction.SetObjActive(mono.Obj_Mask, index < BaseMgrSingleton<MgrLogin>.Instance.UserInfo.EventEightDaySign);

        CommonFunction.SetText(mono.Txt_Discription, refEightDay.title);

        CommonFunction.SetIcon(mono.Img_Icon, refEightDay.icon);

        CommonFunction.SetIcon(mono.Img_Piece, refEightDay.icon);

        // Type 3 shows the piece panel in place of the full panel; types 1 and 2 turn on Obj_Hero
        // and Obj_Skill.
        CommonFunction.SetObjActive(mono.Obj_AllPanel, refEightDay.type != 3);

        CommonFunction.SetObjActive(mono.Obj_PiecePanel, refEightDay.type == 3);

        CommonFunction.SetObjActive(mono.Obj_Hero, refEightDay.type == 1);

        CommonFunction.SetObjActive(mono.Obj_Skill, refEightDay.type == 2);

        if (BaseMgrSingleton<MgrEvent>.Instance.IsHadNewSign())
        {
            // The toggle marks the one day equal to the sign count, only while a new sign is
            // pending.
            CommonFunction.SetObjActive(mono.Obj_Toggle, index == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.EventEightDaySign);
        } else
        {
            CommonFunction.SetObjActive(mono.Obj_Toggle, false);
        }
    }
}
