/*
 * Drives the timed daily task row of the daily quest window. SetData stores a DayTaskInfo and
 * fills the index, countdown, slider, two reward icons and buttons from it. RefreshTime redraws
 * only the time-dependent parts, reading the current info from MgrTasks. The Get and tips handlers
 * use the stored info, so SetData must run before they are clicked.
 */
using UnityEngine;

public class SubWndDailyTask : BaseSubWndItem<WndDailyTaskItemMono>
{

    /// <summary>
    /// Last DayTaskInfo passed to SetData; GetReward and TipsShow read its reward list and id.
    /// </summary>
    public DayTaskInfo curDayTaskInfo;

    public SubWndDailyTask() { }

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.Btn_Get,GetReward);
        CommonFunction.SetButtonClick(mono.Btn_TipsShow,TipsShow);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void SetData(DayTaskInfo _info)
    {

        curDayTaskInfo = _info;

        CommonFunction.SetText(mono.Txt_CurCount, _info.refDayTask.DayTaskIndex.ToString());

        // dayTaskTime acts as the state: 0 means the reward is ready, above 0 is the remaining
        // countdown, and -1 turns on Obj_AllHadGet.
        CommonFunction.SetObjActive(mono.Obj_GetText,_info.dayTaskTime == 0);

        CommonFunction.SetObjActive(mono.Obj_TimeText,_info.dayTaskTime > 0);

        CommonFunction.SetText(mono.Txt_Time, CommonFunction.GetShowStrBetweenTwoTime( _info.dayTaskTime));

        // Slider shows elapsed time: DayTaskTime 3600 with 900 left gives 2700/3600 = 0.75.
        mono.Sld_Time.value = (float)(_info.refDayTask.DayTaskTime - _info.dayTaskTime) / (float)_info.refDayTask.DayTaskTime;

        CommonFunction.SetIcon(mono.Img_ItemIcon, _info.refDayTask.DayTaskRewardList[0].refItem.itemIcon);

        // Ids strictly between 1000 and 10000 use the skill piece icon and ids above 10000 the
        // hero piece icon; other ids keep the item's own icon.
        if (_info.refDayTask.DayTaskRewardList[0].refItem.itemId > 1000 && _info.refDayTask.DayTaskRewardList[0].refItem.itemId < 10000)
        {
            CommonFunction.SetIcon(mono.Img_ItemIcon, "Icon_Skill_Piece");
        }
        else if (_info.refDayTask.DayTaskRewardList[0].refItem.itemId > 10000)
        {
            CommonFunction.SetIcon(mono.Img_ItemIcon, "Icon_Hero_Piece");
        }

        // The second reward follows the same ranges, so DayTaskRewardList needs at least two
        // entries.
        CommonFunction.SetIcon(mono.Img_Item2Icon, _info.refDayTask.DayTaskRewardList[1].refItem.itemIcon);

        if (_info.refDayTask.DayTaskRewardList[1].refItem.itemId > 1000 && _info.refDayTask.DayTaskRewardList[1].refItem.itemId < 10000)
        {
            CommonFunction.SetIcon(mono.Img_Item2Icon, "Icon_Skill_Piece");
        }
        else if (_info.refDayTask.DayTaskRewardList[1].refItem.itemId > 10000)
        {
            CommonFunction.SetIcon(mono.Img_Item2Icon, "Icon_Hero_Piece");
        }

        CommonFunction.SetText(mono.Txt_ItemCount, _info.refDayTask.DayTaskRewardList[0].count.ToString());
        CommonFunction.SetText(mono.Txt_Item2Count, _info.refDayTask.DayTaskRewardList[1].count.ToString());

        CommonFunction.SetObjActive(mono.Obj_AllHadGet, _info.dayTaskTime == -1);

        // Get is shown only at time 0, when the slider is hidden; at -1 both the slider and
        // Obj_AllHadGet stay visible.
        CommonFunction.SetObjActive(mono.Btn_Get, _info.dayTaskTime == 0);

        CommonFunction.SetObjActive(mono.Sld_Time.gameObject, _info.dayTaskTime != 0);
    }

    public void RefreshTime()
    {
        // Reads the manager's current info instead of curDayTaskInfo, and leaves the reward icons
        // and counts as SetData drew them.
        var _info = BaseMgrSingleton<MgrTasks>.Instance.curDayTaskInfo;

        CommonFunction.SetObjActive(mono.Obj_GetText, _info.dayTaskTime == 0);

        CommonFunction.SetObjActive(mono.Obj_TimeText, _info.dayTaskTime > 0);

        CommonFunction.SetText(mono.Txt_Time, CommonFunction.GetShowStrBetweenTwoTime(_info.dayTaskTime));

        mono.Sld_Time.value = (float)(_info.refDayTask.DayTaskTime - _info.dayTaskTime) / (float)_info.refDayTask.DayTaskTime;

        CommonFunction.SetObjActive(mono.Obj_AllHadGet, _info.dayTaskTime == -1);

        CommonFunction.SetObjActive(mono.Btn_Get, _info.dayTaskTime == 0);

        CommonFunction.SetObjActive(mono.Sld_Time.gameObject, _info.dayTaskTime != 0);
    }

    private void GetReward(GameObject obj)
    {
        // Claims by the DayTaskId of the info stored in SetData, not the manager's current one.
        BaseMgrSingleton<MgrTasks>.Instance.GetDayTaskReward(curDayTaskInfo.refDayTask.DayTaskId);
    }

    private void TipsShow(GameObject obj)
    {
        // Moves the gift tips panel shared with the quest rows onto this button, shows it, and
        // fills it with the first reward.
        Vector3 tipsPosition = mono.Btn_TipsShow.transform.position;
        BaseWndSingleton <WndDailyQuest, WndDailyQuestMono >.Instance.wndGiftTips.mono.transform.position = tipsPosition;
        BaseWndSingleton <WndDailyQuest, WndDailyQuestMono >.Instance.wndGiftTips.Show();
        BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.wndGiftTips.SetInfo( curDayTaskInfo.refDayTask.DayTaskRewardList[0]);
    }
}
