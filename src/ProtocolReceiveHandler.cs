/*
 * Dispatches Photon operation responses and events to the handler registered for their operation
 * code. The constructor fills a dictionary with one handler per MyOperationCode. The two
 * SelectReceiveProtocol overloads cast the incoming code to that enum, look it up and call the
 * matching ReceieveProtocol overload on the handler. Codes with no entry are logged as errors and
 * otherwise dropped, so a new handler has to be registered here before its messages are processed.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using System.Collections.Generic;
using UnityEngine;

public class ProtocolReceiveHandler
{
    /// <summary>
    /// The field is public and mutable, so registrations can be read or changed after construction.
    /// Its keys are the codes written in the constructor, not values read from each handler's
    /// operationCode property, so a new handler needs both.
    /// </summary>
    public Dictionary<MyOperationCode, BaseProtocolReceive> protocolListenList;

    public ProtocolReceiveHandler()
    {
        // Dictionary.Add throws ArgumentException on a duplicate key, so registering the same code
        // twice fails while this object is being constructed.
        protocolListenList = new Dictionary<MyOperationCode, BaseProtocolReceive>();

        protocolListenList.Add(MyOperationCode.MyItems, new ProtocolReceiveItemsHandler());
        protocolListenList.Add(MyOperationCode.MyMails, new ProtocolReceiveMailsHandler());
        protocolListenList.Add(MyOperationCode.MyUsers, new ProtocolReceiveUsersHandler());
        protocolListenList.Add(MyOperationCode.MyChats, new ProtocolReceiveChatsHandler());
        protocolListenList.Add(MyOperationCode.MyRelations, new ProtocolReceiveRelationsHandler());
        protocolListenList.Add(MyOperationCode.MyHeros, new ProtocolReceiveHerosHandler());
        protocolListenList.Add(MyOperationCode.MyFightRecords, new ProtocolReceiveFightRecordsHandler());
        protocolListenList.Add(MyOperationCode.MySkills, new ProtocolReceiveSkillsHandler());
        protocolListenList.Add(MyOperationCode.MyLikes, new ProtocolReceiveLikesHandler());
        protocolListenList.Add(MyOperationCode.MyReports, new ProtocolReceiveReportsHandler());
        protocolListenList.Add(MyOperationCode.MyTeam, new ProtocolReceiveTeamsHandler());
        protocolListenList.Add(MyOperationCode.MyTeamInvite, new ProtocolReceiveTeamInviteHandler());
        protocolListenList.Add(MyOperationCode.MyHeroCombatConfig, new ProtocolReceiveHeroCombatConfigHandler());
        protocolListenList.Add(MyOperationCode.MySummon, new ProtocolReceiveSummonHandler());
        protocolListenList.Add(MyOperationCode.MyBattleResult, new ProtocolReceiveBattleResultHandler());
        protocolListenList.Add(MyOperationCode.MyCommons, new ProtocolReceiveCommonsHandler());
        protocolListenList.Add(MyOperationCode.MyRanks, new ProtocolReceiveRanksHandler());
        protocolListenList.Add(MyOperationCode.MyBattleRoom, new ProtocolReceiveBattleRoomHandler());
        protocolListenList.Add(MyOperationCode.MyGuid, new ProtocolReceiveGuidHandler());
        protocolListenList.Add(MyOperationCode.MyBattleTeam, new ProtocolReceiveBattleTeamHandler()); //战队
        protocolListenList.Add(MyOperationCode.MyRobotOp, new ProtocolReceiveRobotsHandler());
        protocolListenList.Add(MyOperationCode.MyTeamExtend, new ProtocolReceiveTeamExtendHandler());  //战队扩展
        protocolListenList.Add(MyOperationCode.MyTasks, new ProtocolReceiveTasksHandler());     //任务
        protocolListenList.Add(MyOperationCode.MyCurrency, new ProtocolReceiveCurrencyHandler());
        protocolListenList.Add(MyOperationCode.MyTaskReward, new ProtocolReceiveTaskRewardHandler()); //任务奖励
        protocolListenList.Add(MyOperationCode.MyDayTask, new ProtocolReceiveDayTaskHandler());
        //功能开启验证
        protocolListenList.Add(MyOperationCode.MyFunctionClose, new ProtocolReceiveFunctionCloseHandler());
    }

    public void SelectReceiveProtocol(OperationResponse _response)
    {
        // The byte OperationCode is cast to MyOperationCode before the lookup. A response whose
        // code has no entry reaches the else branch and is logged by its enum name, or by its
        // number if the value has no enum member.
        if (protocolListenList.ContainsKey((MyOperationCode)_response.OperationCode))
        {
            BaseProtocolReceive _baseProtocolReceive = protocolListenList[(MyOperationCode)_response.OperationCode];

            _baseProtocolReceive.ReceieveProtocol(_response);
        }
        else
        {
            DebugGame.LogError("协议出错，未监听   " + ((MyOperationCode)_response.OperationCode).ToString());
        }

    }

    public void SelectReceiveProtocol(EventData _eventData)
    {
        // Events use eventData.Code as their operation code. They go to the same handler instance
        // as responses, through its EventData overload.
        if (protocolListenList.ContainsKey((MyOperationCode)_eventData.Code))
        {
            BaseProtocolReceive _baseProtocolReceive = protocolListenList[(MyOperationCode)_eventData.Code];

            _baseProtocolReceive.ReceieveProtocol(_eventData);
        }
        else
        {
            DebugGame.LogError("Event协议出错，未监听   " + ((MyOperationCode)_eventData.Code).ToString());
        }

    }
}
