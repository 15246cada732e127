using System.Collections.Generic;

/// <summary>
/// 对局中一名玩家（或机器人）的数据；以 JSON 存在房间属性里（键为 PlayerID）
/// </summary>
public class PlayPrivateData
{
    public int PlayerID;
    public string NickName = string.Empty;
    public bool isRobot;
    public int HeroID;
    public int TeamID;
    /// <summary>三个技能 + 英雄技能</summary>
    public List<int> SkillIDList = new List<int>();
    public bool isConnected = true;
    /// <summary>得分（即本局获得的经验）</summary>
    public int PlayerScore;
    /// <summary>击杀、死亡、助攻</summary>
    public int[] ScoreArray = new int[3];
    /// <summary>key-伤害来源玩家 value-累计伤害</summary>
    public Dictionary<int, int> DamageList = new Dictionary<int, int>();
    public int wasKilledby_ID;
    public List<int> passiveSkillIdList = new List<int>();
    /// <summary>攻击力</summary>
    public int playerMaxAp;
    /// <summary>模型缩放</summary>
    public float playerScaleRate = 1f;
    /// <summary>技能冷却缩减比例</summary>
    public float playerCoolCDRate;
    /// <summary>被动 5012：每秒按最大生命的比例回复</summary>
    public float player_5012_Rate;
    /// <summary>被动 5015：结算时额外金币</summary>
    public int player_5015_Value;
    public PlayerCtrl playerCtrl;

    public PlayPrivateData() { }

    public PlayPrivateData(JsonValue _json)
    {
        PlayerID = _json.Get("PlayerID").GetInt();
        NickName = _json.Get("NickName").GetString();
        isRobot = _json.Get("isRobot").GetBoolean();
        HeroID = _json.Get("HeroID").GetInt();
        TeamID = _json.Get("TeamID").GetInt();
        isConnected = _json.Get("isConnected").IsNull() || _json.Get("isConnected").GetBoolean();
        PlayerScore = _json.Get("PlayerScore").GetInt();
        JsonValue _skills = _json.Get("SkillIDList");
        for (int i = 0; i < _skills.GetLength(); i++)
            SkillIDList.Add(_skills.Get(i).GetInt());
        for (int i = 0; i < ScoreArray.Length; i++)
            ScoreArray[i] = _json.Get("ScoreArray").Get(i).GetInt();
    }

    public JsonValue ToJson()
    {
        JsonValue _json = new JsonValue();
        _json.Add("PlayerID", PlayerID);
        _json.Add("NickName", NickName);
        _json.Add("isRobot", isRobot);
        _json.Add("HeroID", HeroID);
        _json.Add("TeamID", TeamID);
        _json.Add("SkillIDList", SkillIDList);
        _json.Add("isConnected", isConnected);
        _json.Add("PlayerScore", PlayerScore);
        _json.Add("ScoreArray", ScoreArray);
        return _json;
    }
}
