/// <summary>
/// Builds one row of a battle result from a player's PlayPrivateData and their rank. Hero and skill
/// icons are looked up in the reference tables and stay null when an id has no entry. Skills are
/// read only when SkillIDList has at least three entries, and with fewer all skill ids stay 0.
/// Indexes 0 to 2 fill the three skill slots, and a fourth entry fills the Tf slot only when the
/// count is exactly 4. ScoreArray is read as kills, times killed and assists at indexes 0, 1 and 2,
/// so it needs at least three entries. battleAchieve and battleAchieveIcon are not set here.
/// </summary>
public class BattleResultInfo
{
	public BattleResultInfo(int _battleRank, PlayPrivateData _data)
	{
		this.roleName = _data.NickName;
		this.userId = _data.PlayerID;
		this.heroId = _data.HeroID;
		if (BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(this.heroId) != null)
		{
			this.heroIcon = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(this.heroId).heroIcon;
		}
		if (_data.SkillIDList.Count >= 3)
		{
			this.skill1Id = _data.SkillIDList[0];
			if (BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(this.skill1Id) != null)
			{
				this.skill1Icon = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(this.skill1Id).skillIcon;
			}
			this.skill2Id = _data.SkillIDList[1];
			if (BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(this.skill2Id) != null)
			{
				this.skill2Icon = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(this.skill2Id).skillIcon;
			}
			this.skill3Id = _data.SkillIDList[2];
			if (BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(this.skill3Id) != null)
			{
				this.skill3Icon = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(this.skill3Id).skillIcon;
			}
			if (_data.SkillIDList.Count == 4)
			{
				this.skillTfId = _data.SkillIDList[3];
				if (BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(this.skillTfId) != null)
				{
					this.skillTfIcon = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(this.skillTfId).skillIcon;
				}
			}
		}
		this.battleRank = _battleRank;
		this.battleScore = _data.PlayerScore;
		this.battleKillNum = _data.ScoreArray[0];
		this.battleBeKillNum = _data.ScoreArray[1];
		this.battleAssistNum = _data.ScoreArray[2];
	}

	public int userId;

	public string roleName;

	public int heroId;

	public string heroIcon;

	public int skill1Id;

	public string skill1Icon;

	public int skill2Id;

	public string skill2Icon;

	public int skill3Id;

	public string skill3Icon;

	public int skillTfId;

	public string skillTfIcon;

	public int battleRank;

	public int battleScore;

	public int battleKillNum;

	public int battleBeKillNum;

	public int battleAssistNum;

	public int battleAchieve;

	public string battleAchieveIcon;
}
