/// <summary>
/// Holds an item stack: a table id, its RefItem and a count. The four-argument form also sets a row
/// id and update time. The (itemId, count) form leaves those at 0, and the (RefItem, count) form
/// leaves itemId at 0 too. ResetInfo reloads itemId, refItem, count and time from JSON but keeps
/// id.
/// </summary>
public class ItemInfo
{
	public ItemInfo(int _id, int _itemId, int _itemCount, int _updateTime)
	{
		this.id = _id;
		this.itemId = _itemId;
		this.refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(_itemId);
		this.count = _itemCount;
		this.updateTime = _updateTime;
	}

	public ItemInfo(RefItem _refItem, int _count)
	{
		this.refItem = _refItem;
		this.count = _count;
	}

	public ItemInfo(int _itemId, int _itemCount)
	{
		this.itemId = _itemId;
		this.refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(_itemId);
		this.count = _itemCount;
	}

	public void ResetInfo(JsonValue _json)
	{
		this.itemId = _json.Get("ItemId").GetInt();
		this.refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(this.itemId);
		this.count = _json.Get("ItemCount").GetInt();
		this.updateTime = _json.Get("ItemGetTime").GetInt();
	}

	public int id;

	public int itemId;

	public RefItem refItem;

	public int count;

	public int updateTime;
}
