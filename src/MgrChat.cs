/*
 * Sends chat messages through the chat add request and routes incoming ones to windows by send
 * type. Outgoing messages always carry an empty toName and pass false as the last argument, where
 * the other managers here pass true. Invites go to the chat list and the main window's label, room
 * messages only to the team or room window that is showing, and all other types are also stored as
 * lastChatInfo.
 */
using IO.Operations;

public class MgrChat : BaseMgrSingleton<MgrChat>
{
    /// <summary>
    /// Holds the last message that is neither Invite nor Room. Invites update the main label
    /// without replacing this value.
    /// </summary>
    public ChatInfo lastChatInfo;

    public MgrChat()
    {

    }

    public void Init()
    {

    }

    #region   Send
    /// <summary>
    /// Same as the overload below with SendType.World.
    /// </summary>
    public void SendChatInfo(string _content)
    {
		JsonValue _jsonSend = new JsonValue();

        // The send type goes out as a single byte.
        _jsonSend.Add("sendType", (byte)SendType.World);
        _jsonSend.Add("sendMsg", _content);
        _jsonSend.Add("toName", string.Empty);

        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyChats, MySubOperationCode.AddItem, _jsonSend, false);
    }
    public void SendChatInfo(string _content, SendType _sendType)
    {
		JsonValue _jsonSend = new JsonValue();

        _jsonSend.Add("sendType", (byte)_sendType);
        _jsonSend.Add("sendMsg", _content);
        _jsonSend.Add("toName", string.Empty);

        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyChats, MySubOperationCode.AddItem, _jsonSend, false);
    }

    public void SendInviteInfo(string _content)
    {
		JsonValue _jsonSend = new JsonValue();

        _jsonSend.Add("sendType", (byte)SendType.Invite);
        _jsonSend.Add("sendMsg", _content);
        _jsonSend.Add("toName", string.Empty);

        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyChats, MySubOperationCode.AddItem, _jsonSend, false);
    }
    #endregion

    #region  Recv
    /// <summary>
    /// 有聊天消息
    /// </summary>
    /// <param name="_value"></param>
	public void getChatSuccess(JsonValue _value )
    {
        ChatInfo _chatInfo = new ChatInfo(_value);

        if (_chatInfo.sendType == SendType.Invite)
        {
            //添加到聊天列表
            BaseWndSingleton<WndChat, WndChatMono>.Instance.OnRefreshChatList(_chatInfo);

            BaseWndSingleton<WndMain, WndMainMono>.Instance.SetLastChatLable(_chatInfo);
        }
        else if (_chatInfo.sendType == SendType.Room)
        {
            // Room messages reach only windows that are showing; with both hidden the message is
            // not kept anywhere here.
            if (BaseWndSingleton<WndTeam, WndTeamMono>.Instance.IsShow)
            {
                BaseWndSingleton<WndTeam, WndTeamMono>.Instance.OnRefreshChatList(_chatInfo);
            }
            if (BaseWndSingleton<WndRoom, WndRoomMono>.Instance.IsShow)
            {
                BaseWndSingleton<WndRoom, WndRoomMono>.Instance.OnRefreshChatList(_chatInfo);
            }
        }
        else
        {
            lastChatInfo = _chatInfo;

            BaseWndSingleton<WndMain, WndMainMono>.Instance.SetLastChatLable(lastChatInfo);
            //添加到聊天列表
            BaseWndSingleton<WndChat, WndChatMono>.Instance.OnRefreshChatList(_chatInfo);
        }
    }
    /// <summary>
    /// 有邀请消息
    /// </summary>
    /// <param name="_value"></param>
    public void getInviteSuccess(JsonValue _value)
    {
        ChatInfo _chatInfo = new ChatInfo(_value);

    }
    #endregion
}
