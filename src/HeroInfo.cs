/// <summary>
/// Holds one hero record together with its RefHero from the reference table. The constructor and
/// ReSetInfo both fill id, heroId, userId and created, then look refHero up by heroId, so refHero
/// always follows the current heroId. ReSetInfo refills an existing object from JSON.
/// </summary>
public class HeroInfo
{
	public HeroInfo(int _id, int _heroId, int _userId, int _created)
	{
		this.id = _id;
		this.heroId = _heroId;
		this.userId = _userId;
		this.created = _created;
		this.refHero = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(_heroId);
	}

	public void ReSetInfo(JsonValue _json)
	{
		int newId = _json.Get("Id").GetInt();
		int newUserId = _json.Get("UserId").GetInt();
		int newHeroId = _json.Get("HeroId").GetInt();
		int newCreated = _json.Get("Created").GetInt();
		this.id = newId;
		this.heroId = newHeroId;
		this.userId = newUserId;
		this.created = newCreated;
		this.refHero = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(newHeroId);
	}

	public int id;

	public int heroId;

	public int userId;

	public int created;

	public RefHero refHero;
}
