/*
 * Fills MgrRank from leaderboard replies. Each of the five rank sub-codes calls the same
 * GetRankList method and differs only in the WndRankType it passes. Any other sub-code is ignored.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveRanksHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyRanks;
        }
    }

    public override void ReceieveProtocol(OperationResponse response)
    {
        base.ReceieveProtocol(response);

        if (jsonData.IsNull())
        {
            return;
        }

        switch (curSubOpCode)
        {
            // GetRankList maps to Rank, GetPointRankList to Point, GetWinRankList to Win,
            // GetFollowerRankList to Follower and GetLikeRankList to Like. A new board needs both
            // a case here and a WndRankType value.
            case MySubOperationCode.GetRankList:
                {
                    BaseMgrSingleton<MgrRank>.Instance.GetRankList(jsonData, WndRankType.Rank);
                }
                break;
            case MySubOperationCode.GetPointRankList:
                {
                    BaseMgrSingleton<MgrRank>.Instance.GetRankList(jsonData, WndRankType.Point);
                }
                break;
            case MySubOperationCode.GetWinRankList:
                {
                    BaseMgrSingleton<MgrRank>.Instance.GetRankList(jsonData, WndRankType.Win);
                }
                break;
            case MySubOperationCode.GetFollowerRankList:
                {
                    BaseMgrSingleton<MgrRank>.Instance.GetRankList(jsonData, WndRankType.Follower);
                }
                break;
            case MySubOperationCode.GetLikeRankList:
                {
                    BaseMgrSingleton<MgrRank>.Instance.GetRankList(jsonData, WndRankType.Like);
                }
                break;
            default:
                break;
        }
    }
}
