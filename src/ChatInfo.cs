/*
 * Builds one chat message from a server JSON object. It copies the sender's name, level, sex,
 * icon, the message type and time, and the room and invitee ids that a team invite carries.
 */
using IO.Operations;
using UnityEngine;

public class ChatInfo
{
    public SendType sendType;
    public string sendName;
    public string sendMsg;
    public long sendTime;//消息时间
    public int sendLvl;
    public UserSexType userSex;
    public string userIcon;
    public string sendTimeStr;
    #region  邀请组队
    //房间ID            
    public int InviteRoomId;
    //队伍类型        
    public int InviteRoomType;
    //被邀请人Id
    public int InviteUserId;
    #endregion
    public ChatInfo(JsonValue _value)
    {
        if (!_value.Get("Id").IsNull())
        {
            InviteUserId = _value.Get("Id").GetInt();
        }
        // SendType, RoleName, PlayerRanking, UserSex and RoleIcon are read without an IsNull
        // check, so every message is expected to include them.
        this.sendType = (SendType)_value.Get("SendType").GetInt();
        this.sendName = _value.Get("RoleName").GetString();
        if (!_value.Get("SendMsg").IsNull())
        {
            this.sendMsg = _value.Get("SendMsg").ToString();
        }
        if (!_value.Get("sendTime").IsNull())
        {
            this.sendTime = _value.Get("sendTime").GetLong();
        }
        this.sendLvl = _value.Get("PlayerRanking").GetInt();
        this.userSex = (UserSexType)_value.Get("UserSex").GetInt();
        this.userIcon = _value.Get("RoleIcon").ToString();



        if (!_value.Get("sendTime").IsNull())
        {
        }
        // The invite fields are read only when present. A missing one stays 0, so an ordinary chat
        // line ends with InviteRoomId 0.
        if (!_value.Get("RoomId").IsNull())
        {
            this.InviteRoomId = _value.Get("RoomId").GetInt();
        }
        if (!_value.Get("RoomType").IsNull())
        {
            this.InviteRoomType = _value.Get("RoomType").GetInt();
        }

    }
}
