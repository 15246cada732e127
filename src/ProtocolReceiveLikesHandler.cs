/*
 * Handles like replies under MyLikes. GetList hands the payload to MgrLike.GetLikeList. AddItem
 * refreshes that list and then calls LikeRefresh on the player window's wndMain.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveLikesHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyLikes;
        }
    }

    public override void ReceieveProtocol(OperationResponse response)
    {
        base.ReceieveProtocol(response);

        switch (curSubOpCode)
        {
            case MySubOperationCode.GetList://请求点赞列表
                {
                    BaseMgrSingleton<MgrLike>.Instance.GetLikeList(jsonData);
                }
                break;
            case MySubOperationCode.AddItem://进行点赞
                {
                    // The list is refreshed first, so LikeRefresh runs only after MgrLike has
                    // taken the new payload.
                    BaseMgrSingleton<MgrLike>.Instance.RefreshLikeList(jsonData);
                    BaseWndSingleton<WndPlayer, WndPlayerMono>.Instance.wndMain.LikeRefresh();
                }
                break;
            default:
                break;
        }
    }

}
