/*
 * Keeps the player's chosen hero and three skill slots, and sends changes to the server as JSON
 * under the hero-combat-config operation. GetCombatComfig asks for the saved loadout, and
 * GetConfig applies the reply and runs the stored callback. SetCombatConfig sets the fields
 * directly instead. UpdateCombatHeroId and the UpdateCombatSkill methods read the current fields,
 * so one of those paths must fill them first.
 */
using IO.Operations;
using System;

public class MgrHeroCombatConfig : BaseMgrSingleton<MgrHeroCombatConfig>
{
	public void SetCombatConfig(HeroInfo _curHero, SkillInfo _curSkill1, SkillInfo _curSkill2, SkillInfo _curSkill3)
	{
		this.curHero = _curHero;
		this.curSkill1 = _curSkill1;
		this.curSkill2 = _curSkill2;
		this.curSkill3 = _curSkill3;
	}

	public void UpdateCombatConfig()
	{
		// Builds the request from fixed literal ids, not from the current fields.
		JsonValue jsonValue = new JsonValue();
		jsonValue.Add("HeroId", 1);
		jsonValue.Add("SkillOneId", 1101);
		jsonValue.Add("SkillTwoId", 1102);
		jsonValue.Add("SkillThreeId", 2101);
		BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyHeroCombatConfig, MySubOperationCode.UpdateItem, jsonValue, true);
	}

	public void UpdateCombatHeroId(int _heroId)
	{
		JsonValue jsonValue = new JsonValue();
		jsonValue.Add("HeroId", _heroId);
		jsonValue.Add("SkillOneId", this.curSkill1.skillId);
		jsonValue.Add("SkillTwoId", this.curSkill2.skillId);
		jsonValue.Add("SkillThreeId", this.curSkill3.skillId);
		BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyHeroCombatConfig, MySubOperationCode.UpdateItem, jsonValue, true);
	}

	public void UpdateCombatSkill1(int _skillId)
	{
		JsonValue jsonValue = new JsonValue();
		jsonValue.Add("HeroId", this.curHero.heroId);
		jsonValue.Add("SkillOneId", _skillId);
		// A skill may sit in only one slot. If the chosen skill is already in slot 2 or 3, that
		// slot takes slot 1's old skill. For example, with slots A, B, C, choosing C for slot 1
		// sends C, B, A. curSkill1 itself is not changed here.
		if (this.curSkill2.skillId == _skillId)
		{
			this.curSkill2 = this.curSkill1;
		}
		if (this.curSkill3.skillId == _skillId)
		{
			this.curSkill3 = this.curSkill1;
		}
		jsonValue.Add("SkillTwoId", this.curSkill2.skillId);
		jsonValue.Add("SkillThreeId", this.curSkill3.skillId);
		BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyHeroCombatConfig, MySubOperationCode.UpdateItem, jsonValue, true);
	}

	public void UpdateCombatSkill2(int _skillId)
	{
		JsonValue jsonValue = new JsonValue();
		jsonValue.Add("HeroId", this.curHero.heroId);
		jsonValue.Add("SkillTwoId", _skillId);
		// Same swap as UpdateCombatSkill1, but centred on slot 2, so the displaced slot takes slot
		// 2's old skill.
		if (this.curSkill1.skillId == _skillId)
		{
			this.curSkill1 = this.curSkill2;
		}
		if (this.curSkill3.skillId == _skillId)
		{
			this.curSkill3 = this.curSkill2;
		}
		jsonValue.Add("SkillOneId", this.curSkill1.skillId);
		jsonValue.Add("SkillThreeId", this.curSkill3.skillId);
		BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyHeroCombatConfig, MySubOperationCode.UpdateItem, jsonValue, true);
	}

	public void UpdateCombatSkill3(int _skillId)
	{
		JsonValue jsonValue = new JsonValue();
		jsonValue.Add("HeroId", this.curHero.heroId);
		jsonValue.Add("SkillThreeId", _skillId);
		if (this.curSkill1.skillId == _skillId)
		{
			this.curSkill1 = this.curSkill3;
		}
		if (this.curSkill2.skillId == _skillId)
		{
			this.curSkill2 = this.curSkill3;
		}
		jsonValue.Add("SkillOneId", this.curSkill1.skillId);
		jsonValue.Add("SkillTwoId", this.curSkill2.skillId);
		BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyHeroCombatConfig, MySubOperationCode.UpdateItem, jsonValue, true);
	}

	public void GetCombatComfig(Action _callback = null)
	{
		// The callback is kept until the next call and runs every time GetConfig applies a reply.
		this.callBack = _callback;
		JsonValue jsonValue = new JsonValue();
		BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyHeroCombatConfig, MySubOperationCode.GetList, jsonValue, true);
	}

	public void GetConfig(JsonValue _value)
	{
		// Only the first entry of the reply list is used, and each id is resolved through MgrHero
		// or MgrSkill.
		JsonValue jsonValue = _value.Get(0);
		this.curHero = BaseMgrSingleton<MgrHero>.Instance.GetHeroInfo(jsonValue.Get("HeroId").GetInt());
		this.curSkill1 = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(jsonValue.Get("SkillOneId").GetInt());
		this.curSkill2 = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(jsonValue.Get("SkillTwoId").GetInt());
		this.curSkill3 = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(jsonValue.Get("SkillThreeId").GetInt());
		if (this.callBack != null)
		{
			this.callBack();
		}
	}

	public bool SkillHadWorking(int _skillId)
	{
		// Compares the ids on each slot's RefSkill, not SkillInfo.skillId, so every slot needs a
		// non-null refSkill.
		return this.curSkill1.refSkill.skillId == _skillId || this.curSkill2.refSkill.skillId == _skillId || this.curSkill3.refSkill.skillId == _skillId;
	}

	public HeroInfo curHero;

	public SkillInfo curSkill1;

	public SkillInfo curSkill2;

	public SkillInfo curSkill3;

	private Action callBack;
}
