/*
 * Shows a killer and victim notice that hides itself on a timer, and each SetData call refills it
 * and restarts that timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubWndCombo : BaseSubWndItem<WndComboItemMono>
{
    int timeType;

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void SetData(string KillerName, string KilledName, int time)
    {
        CommonFunction.SetText(mono.Txt_Killer, KillerName);
         CommonFunction.SetText(mono.Txt_Victim, KilledName);

        for(int i = 0;i < mono.Obj_Times.Count;i++)
        {
            // Only the marker at index time − 2 is shown, so time 2 lights the first marker and
            // time 3 the second.
            CommonFunction.SetObjActive(mono.Obj_Times[i], (time - 2) == i);
        }
        // The previous timer is cancelled before a new one is registered, so repeated calls
        // restart the countdown.
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(timeType);
        timeType = BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginCommonTimeDelegate(
            () => { Hide(); }, 3, false);
    }
}
