/*
 * Runs the daily quest window and its quest tips dialog. Opening registers SetTasksInfo as the
 * MgrTasks callback, starts MgrTasks, and registers a per-task countdown delegate; closing
 * unregisters it and updates the main window's red dot. SetTasksInfo redraws the activity box, the
 * pooled quest rows, the countdown and the day task. WndQuestTips holds a task handed over by a
 * quest row and asks MgrTasks to change it on confirm.
 */
using UnityEngine;
using System.Collections.Generic;

public class WndDailyQuest :BaseWndSingleton<WndDailyQuest,WndDailyQuestMono>
{

    private List<SubWndDailyQuest> list;

    private SubWndDailyTask dayTask;

    /// <summary>
    /// Holds the slider's sizeDelta.x from OnInit; RefreshActivityScore scales it into the
    /// reference object's height.
    /// </summary>
    private float silderHeight;

    /// <summary>
    /// Public so quest rows and the day task can move and fill this shared panel.
    /// </summary>
    public SubWndDailyQuestGiftTips wndGiftTips;

    private SubWndDailyQuestBookTips wndBookTips;

    public WndDailyQuest() { }

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        silderHeight = mono.Sld_Slider.gameObject.GetComponent<RectTransform>().sizeDelta.x;

        list = new List<SubWndDailyQuest>();

        dayTask = new SubWndDailyTask();
        dayTask.Init(mono.Obj_DayTaskMono.gameObject);

        wndGiftTips = new SubWndDailyQuestGiftTips();
        wndGiftTips.Init(mono.Obj_GiftTips.gameObject);

        wndBookTips = new SubWndDailyQuestBookTips();
        wndBookTips.Init(mono.Obj_BookTips.gameObject);

        CommonFunction.SetButtonClick(mono.Btn_Close,(obj) => { OnClose(); });
        CommonFunction.SetButtonClick(mono.Btn_Open,GetBoxReward);
        CommonFunction.SetButtonClick(mono.Btn_Tips, (obj) => { wndBookTips.Show();});
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // The callback is set before Init, so any callback Init raises already reaches
        // SetTasksInfo.
        BaseMgrSingleton<MgrTasks>.Instance.TaskCallaback = SetTasksInfo;

        BaseMgrSingleton<MgrTasks>.Instance.Init();

        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.TaskCountDownTime, RefreshTaskCountDown, 1, true);
    }

    public override void OnClose()
    {
        base.OnClose();

        // Without this the countdown delegate would keep running after the window closes.
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(TimeDelegateType.TaskCountDownTime);

        BaseWndSingleton<WndMain, WndMainMono>.Instance.SetRedTogEvent(BaseMgrSingleton<MgrTasks>.Instance.IsHadNewReward());
    }

    public void SetTasksInfo()
    {
        RefreshActivityScore();
        RefreshTaskList();
        RefreshTaskCountDown();
        dayTask.SetData(BaseMgrSingleton<MgrTasks>.Instance.curDayTaskInfo);
    }

    public void RefreshDayTaskTime()
    {
        dayTask.RefreshTime();
    }


    public void RefreshActivityScore()
    {
        CommonFunction.SetText(mono.Txt_CurBoxScore, BaseMgrSingleton<MgrCurrency>.Instance.ActivityScore.ToString());

        // Score 60 against target 100 gives 0.6; with silderHeight 400 the reference gets height
        // 240. Scores above the target clamp to 1.
        float silerF = (float)(BaseMgrSingleton<MgrCurrency>.Instance.ActivityScore) / (float)(BaseMgrSingleton<MgrTasks>.Instance.refTaskReward.TaskTagetScore);

        if (silerF > 1)
        {
            silerF = 1;
        }

        mono.Sld_Slider.value = silerF;
        Vector2 v = mono.Obj_SilderReference.GetComponent<RectTransform>().sizeDelta;
        v.y = silderHeight * silerF;
        mono.Obj_SilderReference.GetComponent<RectTransform>().sizeDelta = v;

        CommonFunction.SetText(mono.Txt_TagetBoxScore, BaseMgrSingleton<MgrTasks>.Instance.refTaskReward.TaskTagetScore.ToString());
        CommonFunction.SetText(mono.Txt_BoxName, BaseMgrSingleton<MgrTasks>.Instance.refTaskReward.TaskRewardName);

        for (int i = 0 ; i < mono.Obj_BookIconList.Count; i++)
        {
            // TaskRewardId is one-based: id 2 turns on only Obj_BookIconList[1].
            CommonFunction.SetObjActive(mono.Obj_BookIconList[i], i == BaseMgrSingleton<MgrTasks>.Instance.refTaskReward.TaskRewardId -1);
        }

        CommonFunction.SetObjActive(mono.Btn_Disable, silerF != 1);
        // Open appears only when the ratio reached 1, i.e. score at or above the target.
        CommonFunction.SetObjActive(mono.Btn_Open, silerF == 1);

        wndBookTips.SetReward(BaseMgrSingleton<MgrTasks>.Instance.refTaskReward.TaskRewardShow);
    }

    public void RefreshTaskList()
    {

        List<TaskInfo> curList = BaseMgrSingleton<MgrTasks>.Instance.TasksList;

        int allNum = curList.Count;

        // Rows are pooled: with 5 rows and 3 tasks, rows 0-2 are refilled and 3-4 hidden; with 7
        // tasks, 2 new rows are cloned under the grid. Rows are never removed.
        int curNum = list.Count;

        for (int i = 0; i < allNum; i++)
        {

            if (i > curNum - 1)
            {
                GameObject tmpItem = CommonFunction.GetItemWnd(mono.Obj_Grid.gameObject, mono.Obj_Item.gameObject);

                SubWndDailyQuest tmpSubWnd = new SubWndDailyQuest();

                tmpSubWnd.Init(tmpItem);

                tmpSubWnd.SetData(curList[i]);

                tmpSubWnd.Show();

                list.Add(tmpSubWnd);
            }
            else
            {
                list[i].SetData(curList[i]);

                list[i].Show();
            }
        }

        for (int i = allNum; i < curNum; i++)
        {
            list[i].Hide();
        }
    }

    private void GetBoxReward(GameObject obj)
    {
        // The score is checked again here, so a click only claims once the target is met.
        if (BaseMgrSingleton<MgrCurrency>.Instance.ActivityScore >= BaseMgrSingleton<MgrTasks>.Instance.refTaskReward.TaskTagetScore)
        {
            BaseMgrSingleton<MgrTasks>.Instance.GetBoxReward();
        }
    }

    private void RefreshTaskCountDown()
    {
        CommonFunction.SetText(mono.Txt_Time, CommonFunction.GetNextDayCountTime());
    }

}

/// <summary>
/// Confirmation dialog for changing one quest; OnTaskChange must run before confirm, since
/// OnConfirm uses its task id.
/// </summary>
public class WndQuestTips : BaseWndSingleton<WndQuestTips, WndQuestTipsMono>
{

    private TaskInfo info;

    public WndQuestTips() { }

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        mono.isALLWnd = false;
        CommonFunction.SetButtonClick(mono.Btn_Close,(obj) => { OnClose(); });
        CommonFunction.SetButtonClick(mono.Btn_Cancel, (obj) => { OnClose(); });
        CommonFunction.SetButtonClick(mono.Btn_Confirm, (obj) => { OnConfirm(); });
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void OnTaskChange(TaskInfo _info)
    {
        info = _info;
        CommonFunction.SetText(mono.Txt_TaskName, _info.refTasks.TaskDes);
    }

    private void OnConfirm()
    {
        // Sends the stored task id, then closes the dialog.
        BaseMgrSingleton<MgrTasks>.Instance.ChangeTask(info.taskID);
        OnClose();
    }
}
