/*
 * Forwards hero replies under MyHeros to MgrHero, each with the raw payload. A GetList reply goes
 * to GetHeroListResult, and an AddItem reply goes to AddHeroResult. Delete and update replies, and
 * a null payload, stop here without effect.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveHerosHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyHeros;
        }
    }

    public override void ReceieveProtocol(OperationResponse _response)
    {
        base.ReceieveProtocol(_response);

        if (jsonData.IsNull())
        {
            return;
        }

        switch (curSubOpCode)
        {
            case MySubOperationCode.GetList:
                {
                    BaseMgrSingleton<MgrHero>.Instance.GetHeroListResult(jsonData);
                }
                break;
            case MySubOperationCode.AddItem:
                {
                    // GetList and AddItem use different manager methods, so an AddItem reply does
                    // not go through the full list loader.
                    BaseMgrSingleton<MgrHero>.Instance.AddHeroResult(jsonData);
                }
                break;
            case MySubOperationCode.DeleteItem:
                {
                }
                break;
            case MySubOperationCode.UpdateItem:
                {
                }
                break;
            default:
                break;
        }
    }
}
