/*
 * Holds one player's account, ranking and guide progress as read from a JSON reply. Two
 * constructors fill it. The one that takes only a JsonValue unwraps element 0 first. The other
 * reads the given object directly and skips a few fields. What a missing key produces is decided
 * by JsonValue.Get, GetInt and GetString.
 */
using IO.Operations;
using UnityEngine;
using UnityEngine.UI;

public class UserInfo
{
    public int Id;             //id
    public string UserName;         //昵称
    public string RoleName;         //角色名
    public string RoleIcon;         //角色Icon
    public string RoleSign;         //角色签名
    /// <summary>
    /// Neither constructor sets this field or CreatDate, so both stay 0 unless they are assigned
    /// elsewhere.
    /// </summary>
    public int LastActivityDate;    //最近一次活跃时间
    public int CreatDate;           //创建时间
    public int Crystals;
    public int GoldCoin;
    public int PlayerRanking;       //玩家排名
    public int ProtectScore;      //保级积分
    public UserSexType userSex;        //用户性别
    public int EventEightDaySign;          //活动八天签到
    public int LastEightDaySignTime;       //上次八天签到时间
    public string LastBattleRoomName;      //最近一次对战房间
    public int LastBattleCreatedDate;      //最近一次对战时间
    public int LastBattleRoomPlayerNum;    //上次对战人数
    public int IsOpenGuid;                   //0 ：尚未开启     1：开启
    public int InGuidLargeLevel;             //"指引关卡  例如 1-1关   InGuidLargeLevel 为 1 InGuidSmallLevel为1",
    public int InGuidSmallLevel;
    public int GuidHeroId;                   //指引英雄ID   默认是 1号 西蒙
    public int GuidSkillId1;                 //指引英雄技能1
    public int GuidSkillId2;                 //指引英雄技能2
    public int GuidSkillId3;                 //指引英雄技能3

    //登陆
    public UserInfo(JsonValue _value)
    {
        // A single-argument call lands in this constructor and not in the one with the optional
        // bool, because C# overload resolution prefers a candidate that needs no default
        // arguments. The reply must wrap the user record as element 0, and that element replaces
        // _value before any field is read.
        _value = _value.Get(0);//接收第0个Table
        // Each field is looked up by its exact key name, so these strings must match the names
        // used in the reply.
        Id = _value.Get("Id").GetInt();
        UserName = _value.Get("UserName").GetString();
        RoleName = _value.Get("RoleName").GetString();
        RoleIcon = _value.Get("RoleIcon").GetString();
        RoleSign = _value.Get("RoleSign").GetString();
        Crystals = _value.Get("Crystals").GetInt();
        GoldCoin = _value.Get("GoldCoin").GetInt();
        PlayerRanking = _value.Get("PlayerRanking").GetInt();
        ProtectScore = _value.Get("ProtectScore").GetInt();
        // The raw integer is cast straight to UserSexType, so a number with no matching member is
        // kept as it is and not rejected.
        userSex =(UserSexType) _value.Get("UserSex").GetInt();
        EventEightDaySign = _value.Get("EventEightDaySign").GetInt();
        LastEightDaySignTime = _value.Get("LastEightDaySignTime").GetInt();
        LastBattleRoomName = _value.Get("LastBattleRoomName").GetString();
        LastBattleCreatedDate = _value.Get("LastBattleCreatedDate").GetInt();
        LastBattleRoomPlayerNum = _value.Get("LastBattleRoomPlayerNum").GetInt();
        IsOpenGuid = _value.Get("IsOpenGuid").GetInt();
        InGuidLargeLevel = _value.Get("InGuidLargeLevel").GetInt();
        InGuidSmallLevel = _value.Get("InGuidSmallLevel").GetInt();
        GuidHeroId = _value.Get("GuidHeroId").GetInt();
        GuidSkillId1 = _value.Get("GuidSkillId1").GetInt();
        GuidSkillId2 = _value.Get("GuidSkillId2").GetInt();
        GuidSkillId3 = _value.Get("GuidSkillId3").GetInt();
    }

    //OpenGuid设置

    public UserInfo(JsonValue _value,bool _flag=true)
    {
        // This constructor is reached only when a second argument is written. It reads the record
        // from _value itself without unwrapping element 0, and it leaves ProtectScore,
        // EventEightDaySign and LastEightDaySignTime at 0.
        Id = _value.Get("Id").GetInt();
        UserName = _value.Get("UserName").GetString();
        RoleName = _value.Get("RoleName").GetString();
        RoleIcon = _value.Get("RoleIcon").GetString();
        RoleSign = _value.Get("RoleSign").GetString();
        Crystals = _value.Get("Crystals").GetInt();
        GoldCoin = _value.Get("GoldCoin").GetInt();
        PlayerRanking = _value.Get("PlayerRanking").GetInt();
        userSex = (UserSexType)_value.Get("UserSex").GetInt();
        LastBattleRoomName = _value.Get("LastBattleRoomName").GetString();
        LastBattleCreatedDate = _value.Get("LastBattleCreatedDate").GetInt();
        LastBattleRoomPlayerNum = _value.Get("LastBattleRoomPlayerNum").GetInt();
        IsOpenGuid = _value.Get("IsOpenGuid").GetInt();
        InGuidLargeLevel = _value.Get("InGuidLargeLevel").GetInt();
        InGuidSmallLevel = _value.Get("InGuidSmallLevel").GetInt();
        GuidHeroId = _value.Get("GuidHeroId").GetInt();
        GuidSkillId1 = _value.Get("GuidSkillId1").GetInt();
        GuidSkillId2 = _value.Get("GuidSkillId2").GetInt();
        GuidSkillId3 = _value.Get("GuidSkillId3").GetInt();
    }

}
