/*
 * Turns a server message, either an operation response or a pushed event, into parsed JSON in
 * jsonData and a sub-operation code in curSubOpCode, which subclasses read after calling the base
 * method. The payload sits under the first parameter key, and that key doubles as the sub code. On
 * responses, key 255 carries the request's serial index. That index is dropped from
 * BaseProtocolRequest.netWattingList, and entries with the same operation and sub code are pruned
 * from BaseProtocolRequest.protocolList. A login status of false in the payload starts a reconnect
 * and skips the rest.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;


public abstract class BaseProtocolReceive
{
    public JsonValue jsonData;
    public MySubOperationCode curSubOpCode;
    public abstract MyOperationCode operationCode { get; }
    public virtual void ReceieveProtocol(OperationResponse response)
    {
        Dictionary<byte, object>.KeyCollection keys = response.Parameters.Keys;
        // 255 starts as the not-found marker; the loop keeps only the first key the enumeration
        // yields and stops.
        byte _mySubOperationCode = 255;
        foreach (byte key in keys)
        {
            _mySubOperationCode = key;
            break;
        }
        if (_mySubOperationCode == 255)
        {
            DebugGame.LogError("_mySubOperationCode==255");
            return;
        }
        object jsonStr = null;
        response.Parameters.TryGetValue(_mySubOperationCode, out jsonStr);
        object serializeIndex = null;
        response.Parameters.TryGetValue((byte)255, out serializeIndex);

        if (serializeIndex != null)
        {
            // The index arrives boxed as an object and is unboxed to int; the waiting list is
            // updated before the payload is even parsed.
            ReMoveWattingList((int)serializeIndex);
        }

        jsonData = JsonUtility.ToObjectFromJS(jsonStr.ToString());

        if (IsCheckLogin(jsonData))
        {
            if (jsonData != null)
            {
                // When the payload wraps its content in a "root" member, jsonData is replaced by
                // that member so handlers read the inner value directly.
                if (!jsonData.Get("root").IsNull())
                {
                    jsonData = jsonData.Get("root");
                }
                curSubOpCode = (MySubOperationCode)_mySubOperationCode;
                List<ProtocolCheck> list = BaseProtocolRequest.protocolList;
                for (int i = 0; i < list.Count; i++)
                {
                    ProtocolCheck protocolCheck = list[i];
                    // A forward loop that removes items would skip the entry after each removal,
                    // so i is stepped back; every entry with this operation and sub code is
                    // dropped, not just the first.
                    if (protocolCheck.BaseOperationCode == operationCode && protocolCheck.subOperationCode == curSubOpCode)
                    {
                        list.Remove(protocolCheck);
                        i--;
                    }
                }
            }
            DebugGame.ShowReceiveLog(operationCode.ToString() + " " + serializeIndex, curSubOpCode.ToString(), jsonStr.ToString());
        }
    }
    public virtual void ReceieveProtocol(EventData eventData)
    {
        Dictionary<byte, object>.KeyCollection keys = eventData.Parameters.Keys;
        byte _mySubOperationCode = 255;
        foreach (byte key in keys)
        {
            _mySubOperationCode = key;
            break;
        }
        if (_mySubOperationCode == 255)
        {
            DebugGame.LogError("_mySubOperationCode==255");
            return;
        }
        object jsonStr = null;
        eventData.Parameters.TryGetValue(_mySubOperationCode, out jsonStr);
        jsonData = JsonUtility.ToObjectFromJS(jsonStr.ToString());

        if (IsCheckLogin(jsonData))
        {
            if (jsonData != null)
            {
                if (!jsonData.Get("root").IsNull())
                {
                    jsonData = jsonData.Get("root");
                }
                curSubOpCode = (MySubOperationCode)_mySubOperationCode;
            }

            DebugGame.ShowReceiveLog(operationCode.ToString(), curSubOpCode.ToString(), jsonStr.ToString());
        }
    }

    /// <summary>
    /// 检查用户是否登录
    /// </summary>
    /// <param name="jsonData"></param>
    /// <returns></returns>
    private bool IsCheckLogin(JsonValue jsonData)
    {
        bool canGo = true;
        // The flag counts only when present and non-empty; a missing or empty LoginStatus lets the
        // message through.
        if (jsonData.Get("LoginStatus") != null && jsonData.Get("LoginStatus").GetString() != string.Empty && jsonData.Get("LoginStatus").GetInt()==(int)EnumBooleanType.EBOOLEANTYPE_FALSE)
        {
            Debug.LogError("收到服务端下发的当前用户没有登陆状态，重新登陆中...");
            WndHint.Instance.OpenAndShow("收到服务端下发的当前用户没有登陆状态，重新登陆中...");
            MyIOPhotonListener.instance.OnRetryConnect();
            canGo = false;
        }
        return canGo;
    }
    private void ReMoveWattingList(int curSerializeIndex)
    {
        Dictionary<int, int> wattingList = BaseProtocolRequest.netWattingList;
        if (wattingList.ContainsKey(curSerializeIndex))
        {
            wattingList.Remove(curSerializeIndex);
        }
        // This check runs even when the index was not in the list, so a response arriving while
        // nothing is pending also closes the loading window.
        if (wattingList.Count == 0)
        {
            WndLoading.Instance.OnClose();
        }
    }
}
