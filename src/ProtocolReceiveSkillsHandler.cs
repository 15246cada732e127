/*
 * Forwards skill replies under MySkills to MgrSkill, each with the full payload. A GetList reply
 * goes to GetSkillListResult, and an AddItem reply goes to AddSkillResult. DeleteItem and
 * UpdateItem replies, and any reply whose jsonData is null, end without effect.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveSkillsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MySkills;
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
                    BaseMgrSingleton<MgrSkill>.Instance.GetSkillListResult(jsonData);
                }
                break;
            case MySubOperationCode.AddItem:
                {
                    // AddItem has its own manager entry point, separate from the list loader
                    // above.
                    BaseMgrSingleton<MgrSkill>.Instance.AddSkillResult(jsonData);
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
