/*
 * Handles the eight-day sign-in. A claim is sent only for the user's current day index and only
 * after a new day has passed. The response then updates the stored progress and shows the sign-in
 * panel.
 */
using UnityEngine;

public class MgrEvent : BaseMgrSingleton<MgrEvent>
{
    public MgrEvent()
    { }

    public void RequestEightDaySignReward(int _index)
    {
        // Both checks are local. With EventEightDaySign 3, only index 3 can be claimed, and only
        // once the day gap is at least 1.
        if (_index == MgrLogin.Instance.UserInfo.EventEightDaySign && IsHadNewSign())
        {
            JsonValue _jsonSend = new JsonValue();

            // On the last index no next day is sent, so the request carries only the reward list.
            if (_index != BaseRefDataSingleton<RefEventEightDayList>.Instance.refList.Count - 1)
            {
                _jsonSend.Add("EventEightDaySign", _index + 1);
            }
            //签到
            RefEventEightDay _curDayItem = BaseRefDataSingleton<RefEventEightDayList>.Instance.GetDayById(_index);

            _jsonSend.Add("RewardList", _curDayItem.rewardList);

            BaseProtocolRequest.SendProtocalContent(IO.Operations.MyOperationCode.MyUsers, IO.Operations.MySubOperationCode.UpdateEightDaySign, _jsonSend,true);
        }
    }

    public void ReceiveEightDaySignReward(JsonValue _value)
    {
        // Reads only the first element of the response.
        JsonValue _jsonContent = _value.Get(0);

        MgrLogin.Instance.UserInfo.EventEightDaySign = _jsonContent.Get("EventEightDaySign").GetInt();
        MgrLogin.Instance.UserInfo.LastEightDaySignTime = _jsonContent.Get("LastEightDaySignTime").GetInt();
        //弹出签到界面
        BaseWndSingleton<WndEvent, WndEventMono>.Instance.event8Day.Show();
    }

    public bool IsHadNewSign()
    {
        // Any gap of 1 or more between server time and the last sign time counts as a new sign.
        int _dayBetwwen = CommonFunction.GetDayBetweenTwoTime(MgrLogin.Instance.serverTime, MgrLogin.Instance.UserInfo.LastEightDaySignTime);
        return _dayBetwwen >= 1;
    }

}
