/*
 * Holds one fight record read from JSON. The constructor copies each named key into a public field
 * and converts the stored integer for FightType into the enum.
 */
using IO.Operations;

public class FightRecordInfo
{
	public FightRecordInfo(JsonValue _value)
	{
		this.UserId = _value.Get("UserId").GetInt();
		this.FightSeason = _value.Get("FightSeason").GetInt();
		// The cast accepts any integer, including values with no named FightType member.
		this.FightType = (FightType)_value.Get("FightType").GetInt();
		this.KillCount = _value.Get("KillCount").GetInt();
		this.DeathCount = _value.Get("DeathCount").GetInt();
		this.AssistCount = _value.Get("AssistCount").GetInt();
		this.FightTime = _value.Get("FightTime").GetInt();
		this.FightDuringTime = _value.Get("FightDuringTime").GetInt();
		this.FightScore = _value.Get("FightScore").GetInt();
		this.FightRanking = _value.Get("FightRanking").GetInt();
	}

	public int UserId;

	public int FightSeason;

	public FightType FightType;

	public int KillCount;

	public int DeathCount;

	public int AssistCount;

	public int FightTime;

	public int FightDuringTime;

	public int FightScore;

	public int FightRanking;
}
