/*
 * Runs the new-player guide, whose state lives in MgrLogin's UserInfo (IsOpenGuid,
 * InGuidLargeLevel, InGuidSmallLevel). Normally ReqGuidForNext asks the server to advance, and the
 * reply goes through ResGuidResult, which copies the three fields and calls UpdateGuidTask. After
 * ReqResetGuid, isReset switches advancing to a local path that needs no server call.
 * StartGuidTask creates a robot-fight room only when the guide is enabled both by
 * MyIOPhotonListener and for the user.
 */
using UnityEngine;
using IO.Operations;
using DG.Tweening;

/// <summary>
/// 新手指引管理器
/// </summary>
public class MgrGuid : BaseMgrSingleton<MgrGuid>
{
    //重新开始新手指引
    private bool isReset = false;

    public void Init()
    {

    }
    /// <summary>
    /// 请求直接进入下一步指引
    /// </summary>
    public void ReqGuidForNext()
    {
        // While not reset, the server decides the next step, and the new state arrives through
        // ResGuidResult.
        if (!isReset)
        {
            JsonValue _value = new JsonValue();
            BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyGuid, MySubOperationCode.UpdateItem, _value);
        }
        else
        {
            //新手指引大阶段推进
            if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel < 3)
            {
                BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel += 1;
            }
            else
            {
                BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid = 0;
            }
            UpdateGuidTask();
        }

    }
    /// <summary>
    /// 重置新手指引
    /// </summary>
    public void ReqResetGuid()
    {
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid = 1;
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel = 1;
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidSmallLevel = 1;
        // Nothing in this class sets isReset back to false, so every later ReqGuidForNext uses the
        // local path.
        isReset = true;
        StartGuidTask();
    }
    /// <summary>
    /// 开始新手指引
    /// </summary>
    public void StartGuidTask()
    {
        if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
        {
                // levelRank falls back to 1 when GetCurRank finds no rank for the player's
                // PlayerRanking.
                int levelRank = 1;
                RefRank _curRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking);
                if (_curRank != null)
                {
                    levelRank = _curRank.levelRank;
                }
                BaseMgrSingleton<MgrTeam>.Instance.SetCurrBattleType((int)FightType.RobotFight);
                // The battle type is set to RobotFight first. The room name joins "NewPlayer_", a
                // timestamp from MgrTeam and the user id, and the room gets a "RankLevel" option
                // equal to levelRank.
                LaunchManager.instance.CreatedRoomWithMyOptions("NewPlayer_" + BaseMgrSingleton<MgrTeam>.Instance.GenerateTimeStamp() + "_" + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, "RankLevel", levelRank, null);
        }
    }
    /// <summary>
    /// 新手指引结果
    /// </summary>
    /// <param name="_value"></param>
    public void ResGuidResult(JsonValue _value)
    {
        // Only the first element of the reply is read.
        _value = _value.Get(0);
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid = _value.Get("IsOpenGuid").GetInt();
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel = _value.Get("InGuidLargeLevel").GetInt();
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidSmallLevel = _value.Get("InGuidSmallLevel").GetInt();
        UpdateGuidTask();
    }
    /// <summary>
    /// 更新新手指引
    /// </summary>
    private void UpdateGuidTask()
    {
        // A value of 1 continues the guide; any other value ends it through OnGuidOverGame.
        if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
        {
            MyGameManager.Instance.UpdateGuidTest();
        }
        else
        {
            LaunchManager.instance.OnGuidOverGame();
        }
    }
}
