/*
 * Handles MyRelations replies for follow and fan lists. An AddItem reply ignores its payload: it
 * asks MgrMyRelation to request the current user's relations again, and redraws the relation
 * window in the callback. A GetList reply goes to one of two managers, depending on the
 * IsCurPlayer flag in its first element.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveRelationsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyRelations;
        }
    }

    public override void ReceieveProtocol(OperationResponse response)
    {
        base.ReceieveProtocol(response);

        switch (curSubOpCode)
        {
            case MySubOperationCode.AddItem:
                {
                    BaseMgrSingleton<MgrMyRelation>.Instance.RequestRelations(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, () =>
                    {
                        BaseWndSingleton<WndRelation, WndRelationMono>.Instance.SetInfo();
                    });
                }
                break;
            case MySubOperationCode.GetList:
                {
                    //防止jason长度为0的报错
                    if (jsonData.GetLength() == 0)
                        return;

                    // An empty list has returned above, before element 0 is read. If IsCurPlayer
                    // is absent, nothing is stored; a value of 1 goes to MgrMyRelation, and any
                    // other value, such as 0, goes to MgrRelation.
                    if (!jsonData.Get(0).Get("IsCurPlayer").IsNull())
                    {
                        //我的关注和粉丝
                        if (jsonData.Get(0).Get("IsCurPlayer").GetInt() == 1)
                        {
                            BaseMgrSingleton<MgrMyRelation>.Instance.GetRelationsList(jsonData);
                        }
                        //别人的关注和粉丝
                        else
                        {
                            BaseMgrSingleton<MgrRelation>.Instance.GetRelationsList(jsonData);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

}
