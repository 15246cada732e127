/// <summary>
/// Holds one reward item read from JSON, with its RefItem looked up by ItemId. IsExchange is true
/// for any non-zero integer, and summonType stays 0 when SummonType is null. The empty constructor
/// leaves every field at its default.
/// </summary>
public class RewardInfo
{
	public RewardInfo()
	{
	}

	public RewardInfo(JsonValue value)
	{
		this.itemId = value.Get("ItemId").GetInt();
		this.refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(this.itemId);
		this.itemAddCount = value.Get("ItemAddCount").GetInt();
		this.itemExchangeCount = value.Get("ItemeExchangeCount").GetInt();
		this.isExchange = (value.Get("IsExchange").GetInt() != 0);
		this.summonType = 0;
		if (!value.Get("SummonType").IsNull())
		{
			this.summonType = value.Get("SummonType").GetInt();
		}
	}

	public int itemId;

	public RefItem refItem;

	public int itemAddCount;

	public int itemExchangeCount;

	public bool isExchange;

	public int summonType;
}
