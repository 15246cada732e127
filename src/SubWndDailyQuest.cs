/*
 * Drives one row of the daily quest list. SetData stores a TaskInfo and fills the row's text, two
 * reward icons, slider and buttons from it. The click handlers later read that stored task, so
 * SetData must run before any button is pressed. Get sends the task id to MgrTasks, Refresh opens
 * WndQuestTips with this task, and the tips button moves and fills the gift tips panel owned by
 * WndDailyQuest.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubWndDailyQuest : BaseSubWndItem<WndDailyQuestItemMono>
{

    private TaskInfo info;

    public SubWndDailyQuest() { }

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.Btn_Get, OnGetReward);
        CommonFunction.SetButtonClick(mono.Btn_Refresh,OnChangeTask);
        CommonFunction.SetButtonClick(mono.Btn_TipsShow, TipsShow);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void OnGetReward(GameObject obj)
    {
        BaseMgrSingleton<MgrTasks>.Instance.GetReward(info.taskID);
    }

    private void OnChangeTask(GameObject obj)
    {
        BaseWndSingleton<WndQuestTips,WndQuestTipsMono>.Instance.OnOpen();
        BaseWndSingleton<WndQuestTips,WndQuestTipsMono>.Instance.OnTaskChange(info);
    }

    private void TipsShow(GameObject obj)
    {
        // The shared gift tips panel is moved onto this row's tips button, shown, then filled with
        // the first reward.
        Vector3 tipsPosition = mono.Btn_TipsShow.transform.position;
        BaseWndSingleton <WndDailyQuest, WndDailyQuestMono >.Instance.wndGiftTips.mono.transform.position = tipsPosition;
        BaseWndSingleton <WndDailyQuest, WndDailyQuestMono >.Instance.wndGiftTips.Show();
        BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.wndGiftTips.SetInfo(info.refTasks.RewardItemList[0]);
    }

    public void SetData(TaskInfo _info)
    {
        info = _info;
        CommonFunction.SetText(mono.Txt_Des, _info.refTasks.TaskDes);

        CommonFunction.SetText(mono.Txt_MaxCount, _info.refTasks.levelList[0].ToString());

        CommonFunction.SetIcon(mono.Img_ItemIcon, _info.refTasks.RewardItemList[0].refItem.itemIcon);

        // Item ids strictly between 1000 and 10000 get the skill piece icon and ids above 10000
        // the hero piece icon; 10000 itself and ids up to 1000 keep the item's own icon.
        if (_info.refTasks.RewardItemList[0].refItem.itemId > 1000 && _info.refTasks.RewardItemList[0].refItem.itemId < 10000)
        {
            CommonFunction.SetIcon(mono.Img_ItemIcon, "Icon_Skill_Piece");
        }
        else if (_info.refTasks.RewardItemList[0].refItem.itemId > 10000)
        {
            CommonFunction.SetIcon(mono.Img_ItemIcon, "Icon_Hero_Piece");
        }

        // The second reward uses the same id ranges, so RewardItemList needs at least two entries.
        CommonFunction.SetIcon(mono.Img_Item2Icon, _info.refTasks.RewardItemList[1].refItem.itemIcon);

        if (_info.refTasks.RewardItemList[1].refItem.itemId > 1000 && _info.refTasks.RewardItemList[1].refItem.itemId < 10000)
        {
            CommonFunction.SetIcon(mono.Img_Item2Icon, "Icon_Skill_Piece");
        }
        else if (_info.refTasks.RewardItemList[1].refItem.itemId > 10000)
        {
            CommonFunction.SetIcon(mono.Img_Item2Icon, "Icon_Hero_Piece");
        }

        CommonFunction.SetText(mono.Txt_ItemCount,_info.refTasks.RewardItemList[0].count.ToString());
        CommonFunction.SetText(mono.Txt_Item2Count, _info.refTasks.RewardItemList[1].count.ToString());

        // taskStatus is the progress count, with -1 as a separate state that turns Obj_Mask on.
        int curCount =_info.taskStatus;

        CommonFunction.SetObjActive(mono.Obj_Mask, curCount==-1);

        // isHadFinish is computed before curCount is replaced below: with status -1 and
        // levelList[0] of 5 it is false, so Get stays hidden while the slider reads 5/5 = 1;
        // status 3 gives 3/5 = 0.6.
        bool isHadFinish = curCount >= _info.refTasks.levelList[0];

        float progress = (float)(curCount == -1 ? _info.refTasks.levelList[0] : curCount) / (float)_info.refTasks.levelList[0];

        mono.Sld_Slider.value = progress;
        CommonFunction.SetObjActive(mono.Btn_Get,isHadFinish);
        CommonFunction.SetObjActive(mono.Sld_Slider.gameObject, !isHadFinish);
        CommonFunction.SetObjActive(mono.Obj_GetText,isHadFinish);
        CommonFunction.SetObjActive(mono.Txt_Des.gameObject, !isHadFinish);

        // Only the displayed count changes here; doing this before isHadFinish would count a -1
        // task as finished and show Get.
        if (_info.taskStatus ==-1)
        {
            curCount =_info.refTasks.levelList[0];
        }

        CommonFunction.SetText(mono.Txt_CurCount, curCount.ToString());

        // The refresh button shows only while the common value TaskRefreshTime is above zero and
        // the task is unfinished.
        if (BaseMgrSingleton<MgrCommonValue>.Instance.GetValue("TaskRefreshTime") > 0)
        {
            CommonFunction.SetObjActive(mono.Btn_Refresh, !isHadFinish);
        }
        else
        {
            CommonFunction.SetObjActive(mono.Btn_Refresh, false);
        }
    }
}
