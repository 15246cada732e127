/// <summary>
/// Holds one skill record and its RefSkill. The constructor and ReSetInfo both set id, skillId,
/// userId and created, then look refSkill up by skillId, so the two stay in step. ReSetInfo refills
/// an existing object from JSON.
/// </summary>
public class SkillInfo
{
	public SkillInfo(int _id, int _skillId, int _userId, int _created)
	{
		this.id = _id;
		this.skillId = _skillId;
		this.userId = _userId;
		this.created = _created;
		this.refSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_skillId);
	}

	public void ReSetInfo(JsonValue _json)
	{
		int newId = _json.Get("Id").GetInt();
		int newUserId = _json.Get("UserId").GetInt();
		int newSkillId = _json.Get("SkillId").GetInt();
		int newCreated = _json.Get("Created").GetInt();
		this.id = newId;
		this.skillId = newSkillId;
		this.userId = newUserId;
		this.created = newCreated;
		this.refSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(newSkillId);
	}

	public int id;

	public int skillId;

	public int userId;

	public int created;

	public RefSkill refSkill;
}
