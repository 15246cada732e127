/// <summary>
/// Static helpers that map one JSON object from the server onto a client model (mail, item, hero,
/// team friend, team slot or skill) by reading fixed member names and passing the values to the
/// model's constructor. Each helper returns null when given a null JSON value, so callers must
/// check the result. Integers are read with GetInt and text with GetString, so the member names
/// here must match those the server sends.
/// </summary>
public class CommomJsonToObj
{
    public CommomJsonToObj()
    {
    }
    //获取
    public static MailInfo GetMailInfo(JsonValue _json)
    {
        MailInfo mailInfo = null;
        if (!_json.IsNull())
        {
            int id = _json.Get("Id").GetInt();
            int UserId = _json.Get("UserId").GetInt();
            string MailTitle = _json.Get("MailTitle").GetString();
            string MailContent = _json.Get("MailContent").GetString();
            string MailRewardString = _json.Get("MailRewardString").GetString();
            string MailSenderName = _json.Get("MailSenderName").GetString();
            int MailSendTime = _json.Get("MailSendTime").GetInt();
            string MailSenderIcon = _json.Get("MailSenderIcon").GetString();
            // Any nonzero integer counts as read; only 0 means unread.
            bool MailHasRead = _json.Get("MailHasRead").GetInt() != 0;
            mailInfo = new MailInfo(id, MailTitle, MailContent, MailRewardString, MailSenderName, MailSendTime, MailSenderIcon, MailHasRead);
        }
        return mailInfo;
    }
    public static ItemInfo GetItemInfo(JsonValue _json)
    {
        ItemInfo itemInfo = null;
        if (!_json.IsNull())
        {
            itemInfo = new ItemInfo(
            _json.Get("Id").GetInt(),
            _json.Get("ItemId").GetInt(),
            _json.Get("ItemCount").GetInt(),
            _json.Get("ItemGetTime").GetInt()
            );
        }
        return itemInfo;
    }
    public static HeroInfo GetHeroInfo(JsonValue _json)
    {
        HeroInfo heroInfo = null;
        if (!_json.IsNull())
        {
            int id = _json.Get("Id").GetInt();
            int UserId = _json.Get("UserId").GetInt();
            int HeroId = _json.Get("HeroId").GetInt();
            int Created = _json.Get("Created").GetInt();
            // The constructor takes the hero id before the user id, the reverse of the order they
            // are read above.
            heroInfo = new HeroInfo(id, HeroId, UserId, Created);
        }
        return heroInfo;
    }

    public static TeamFriendInfo GetTeamFriendInfo(JsonValue _json)
    {
        TeamFriendInfo teamFriendInfo = null;
        if (!_json.IsNull())
        {
            int id = _json.Get("Id").GetInt();
            string UserName = _json.Get("UserName").GetString();
            string RoleName = _json.Get("RoleName").GetString();
            string RoleIcon = _json.Get("RoleIcon").GetString();
            int PlayerRanking = _json.Get("PlayerRanking").GetInt();
            int PlayerStatus = _json.Get("PlayerStatus").GetInt();
            teamFriendInfo = new TeamFriendInfo(id, UserName, RoleName, RoleIcon, PlayerRanking, PlayerStatus);
        }
        return teamFriendInfo;
    }
    public static TeamItemInfo GetTeamItemInfo(JsonValue _json)
    {
        TeamItemInfo teamItemInfo = null;
        if (!_json.IsNull())
        {
            int id = _json.Get("Id").GetInt();
            int RoomId = _json.Get("RoomId").GetInt();
            string RoomName = _json.Get("RoomName").GetString();
            int TeamId = _json.Get("TeamId").GetInt();
            int ItemId = _json.Get("ItemId").GetInt();
            string UserName = _json.Get("UserName").GetString();
            string RoleName = _json.Get("RoleName").GetString();
            string RoleIcon = _json.Get("RoleIcon").GetString();
            int PlayerRanking = _json.Get("PlayerRanking").GetInt();

            // For a team slot, hero and skill ids are kept as strings, unlike the integer ids in
            // the other helpers.
            string heroId = _json.Get("HeroId").GetString();
            string skillOne = _json.Get("SkillOneId").GetString();
            string skillTwo = _json.Get("SkillTwoId").GetString();
            string skillThree = _json.Get("SkillThreeId").GetString();
            // A blank or whitespace-only IsRobot means not a robot; otherwise only the integer 1
            // counts, so "1" gives true and "0" or "" give false.
            bool isRobot = _json.Get("IsRobot").GetString().Trim() == ("") ? false : _json.Get("IsRobot").GetInt() == 1;
            bool IsReady = _json.Get("IsReady").GetBoolean();

            if (isRobot)
            {
                // Robot slots show the localized "robotName" text in place of the role name the
                // server sent.
                RoleName = BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("robotName");
            }

            // All fifteen values go to the constructor in this order, including the possibly
            // replaced RoleName.
            teamItemInfo = new TeamItemInfo(id, RoomId, RoomName, TeamId, ItemId, UserName, RoleName, RoleIcon, PlayerRanking, heroId, skillOne, skillTwo, skillThree, isRobot, IsReady);
        }
        return teamItemInfo;
    }
    public static SkillInfo GetSkillInfo(JsonValue _json)
    {
        SkillInfo skillInfo = null;
        if (!_json.IsNull())
        {
            int id = _json.Get("Id").GetInt();
            int UserId = _json.Get("UserId").GetInt();
            int SkillId = _json.Get("SkillId").GetInt();
            int Created = _json.Get("Created").GetInt();

            skillInfo = new SkillInfo(id, SkillId, UserId, Created);
            // SkillInfo resolves its reference data on its own; when nothing matches, the skill id
            // is logged as an error, but the object is still returned.
            if (skillInfo.refSkill == null)
            {
                UnityEngine.Debug.LogError(skillInfo.skillId);
            }
        }
        return skillInfo;
    }
}
