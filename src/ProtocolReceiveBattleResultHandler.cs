/*
 * Handles battle-result responses after the base class has parsed the payload into jsonData and
 * set curSubOpCode.
 */
using IO.Operations;
using UnityEngine;

/// <summary>
/// 战斗结算协议
/// </summary>
public class ProtocolReceiveBattleResultHandler : BaseProtocolReceive
{
    public ProtocolReceiveBattleResultHandler()
    {
    }

    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyBattleResult;
        }
    }

    public override void ReceieveProtocol(ExitGames.Client.Photon.OperationResponse response)
    {
        base.ReceieveProtocol(response);
        // A null payload, or a sub code other than the two below, does nothing.
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case MySubOperationCode.UpdateItem:
                    MgrLogin.Instance.RefreshRankingInfo(jsonData);
                    break;
                case MySubOperationCode.AddItem:
                    // The payload is an array; only its first element's RewardCount and
                    // OtherAddGold are used, and then a fresh currency request is sent.
                    WndBattleResult.Instance.SetRankReward(jsonData.Get(0).Get("RewardCount").GetInt()
                        , jsonData.Get(0).Get("OtherAddGold").GetInt());
                    MgrLogin.Instance.RequestFreshCurrency();
                    break;
            }
        }
    }
}
