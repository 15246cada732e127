/*
 * Queues outgoing requests and sends them one at a time to the Photon peer. SendProtocalContent
 * refuses a request whose operation and sub-operation pair is already in protocolList. Otherwise
 * it serialises the JSON, tags it with a rising sequence number, queues it and, by default,
 * records that number in netWattingList. Each call to PushProtocolRequset sends at most one queued
 * request and schedules a three-second check that opens the loading window if any request is still
 * waiting. This class only adds to protocolList and netWattingList, so a pair stays blocked as
 * long as its entry remains.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using LitJson;
using UnityEngine.SceneManagement;
using IO.Operations;

/// <summary>
/// Holds one queued send: the two codes, the Photon parameter dictionary and the JSON text, which
/// is kept for the send log.
/// </summary>
public class ProtocolRequset
{
    public MyOperationCode BaseOperationCode;
    public MySubOperationCode subOperationCode;
    public Dictionary<byte, object> parameter;
    public string tempJsonStr;
    public ProtocolRequset(MyOperationCode _BaseOperationCode, MySubOperationCode _subOperationCode, Dictionary<byte, object> _parameter, string _tempJsonStr)
    {
        BaseOperationCode = _BaseOperationCode;
        subOperationCode = _subOperationCode;
        parameter = _parameter;
        tempJsonStr = _tempJsonStr;
    }

}


/// <summary>
/// 协议管理相关
/// </summary>
public class BaseProtocolRequest
{

    /// <summary>
    /// 协议包序列号
    /// </summary>
    private static int curSerializeIndex = 0;

    /// <summary>
    /// 协议等待列表
    /// </summary>
    public static Dictionary<int, int> netWattingList = new Dictionary<int, int>();
    private static Queue<ProtocolRequset> list = new Queue<ProtocolRequset>();


    public static List<ProtocolCheck> protocolList = new List<ProtocolCheck>();

    public static void SendProtocalContent(MyOperationCode BaseOperationCode, MySubOperationCode subOperationCode, JsonValue BaseJson, bool isAddWattingList = true)
    {
        // A linear scan finds the pair. A second send of the same pair while its entry is still
        // present is dropped with an error log and never queued.
        for (int i = 0; i < protocolList.Count; i++)
        {
            if (protocolList[i].BaseOperationCode == BaseOperationCode && protocolList[i].subOperationCode == subOperationCode)
            {
                UnityEngine.Debug.LogError(BaseOperationCode + " —— " + subOperationCode + "   协议正在等待回包，本次发送协议被阻止 ");
                return;
            }
        }
        protocolList.Add(new ProtocolCheck(BaseOperationCode, subOperationCode));

        #region 发送协议

        string tempJsonStr = LitJson.JsonWriter.Write(BaseJson);
        Dictionary<byte, object> tempDic = new Dictionary<byte, object>();
        // The sub-operation code's byte value is the key for the JSON text, and key 255 carries
        // the sequence number, so the first request sent gets index 0.
        tempDic.Add((byte)subOperationCode, tempJsonStr);
        tempDic.Add((byte)255, curSerializeIndex);
        list.Enqueue(new ProtocolRequset(BaseOperationCode, subOperationCode, tempDic, tempJsonStr));
        if (isAddWattingList)
        {
            // Dictionary.Add throws on a duplicate key. Each index is used only once here, because
            // curSerializeIndex increments after every send, whether or not that send is tracked.
            netWattingList.Add(curSerializeIndex, 0);
        }

        curSerializeIndex++;

        #endregion
    }

    public static void PushProtocolRequset()
    {
        if (list.Count > 0)
        {
            ProtocolRequset request = list.Dequeue();
            if (request != null)
            {
                MyIOPhotonListener.peer.OpCustom((byte)request.BaseOperationCode, request.parameter, true);

                // The delayed check reads netWattingList after 3 seconds and opens the loading
                // window if any tracked request is still listed.
                BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginCommonTimeDelegate(() =>
                {
                    if (netWattingList.Count > 0)
                        BaseWndSingleton<WndLoading, WndLoadingMono>.Instance.OnOpen();
                }, 3, false);
                DebugGame.ShowSendLog(request.BaseOperationCode.ToString(), request.subOperationCode.ToString(), request.tempJsonStr);
            }
        }
    }

    static TimeDelegateItem.DelegateMethod fn;

}

public class ProtocolCheck
{
    public MyOperationCode BaseOperationCode;
    public MySubOperationCode subOperationCode;
    public ProtocolCheck(MyOperationCode _BaseOperationCode, MySubOperationCode _subOperationCode)
    {
        BaseOperationCode = _BaseOperationCode;
        subOperationCode = _subOperationCode;
    }

}
