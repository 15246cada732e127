/*
 * Loads the "refItemsList" table into refList of RefItem records, then appends three built-in
 * entries with itemId 1, 2 and 3 and their icons and names. AddValue fills the newest record by
 * column, parsing ItemType into an enum. Lookups scan refList in order, either by itemId or by
 * compound id. RefDayTaskList resolves reward ids through GetRefItemByID, so this table has to
 * load first.
 */
using System;
using System.Collections.Generic;
using IO.Operations;

public class RefItemList : BaseRefDataSingleton<RefItemList>
{
    protected override string AssetPath
    {
        get
        {
            return "refItemsList";
        }
    }

    public List<RefItem> refList = new List<RefItem>();

    private RefItem tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefItem();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "ItemId":
                tempRef.itemId = _value.GetInt();
                break;

            case "ItemType":
                // Case-insensitive parse; an unknown name throws ArgumentException.
                tempRef.itemType = (IO.Operations.ItemType)System.Enum.Parse(typeof(IO.Operations.ItemType), _value.GetString(), true);
                break;

            case "ItemName":
                tempRef.itemName = _value.GetString();
                break;

            case "ItemIcon":
                tempRef.itemIcon = _value.GetString();
                break;

            case "ItemDescribe":
                tempRef.itemDescribe = _value.GetString();
                break;

            case "ItemCompoundId":
                tempRef.itemCompoundId = _value.GetInt();
                break;

            case "ItemExchangePrice":
                tempRef.itemExchangePrice = _value.GetInt();
                break;
        }

    }

    protected override void LoadSuccess()
    {
        // These entries keep id 0 and the default itemType, and they come after the table rows, so
        // a table row with itemId 1, 2 or 3 is found first.
        RefItem diamond = new RefItem();
        diamond.itemId = 1;
        diamond.itemIcon = "Icon_Currency_Diamond";
        diamond.itemName = "钻石";
        refList.Add(diamond);

        RefItem gold = new RefItem();
        gold.itemId = 2;
        gold.itemIcon = "Icon_Currency_Gold";
        gold.itemName = "金币";
        refList.Add(gold);

        RefItem score = new RefItem();
        score.itemId = 3;
        score.itemIcon = "Icon_Score";
        score.itemName = "任务积分";
        refList.Add(score);
    }

    /// <summary>
    /// Returns null for an id not in the list, including before loading has filled it.
    /// </summary>
    public RefItem GetRefItemByID(int _id)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].itemId == _id)
            {
                return refList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the itemId of the first item whose itemCompoundId equals the argument, or -1 when
    /// none does. Rows without that column hold 0, so an argument of 0 matches the first of them.
    /// </summary>
    public int GetItemIdByCompoundId(int _compoundId)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].itemCompoundId == _compoundId)
            {
                return refList[i].itemId;
            }
        }
        return -1;
    }
}

[Serializable]
public class RefItem
{
    public int id;
    /// <summary>
    /// 道具ID
    /// </summary>
    public int itemId;
    /// <summary>
    /// 道具类型
    /// </summary>
    public IO.Operations.ItemType itemType;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string itemName;
    /// <summary>
    /// 道具图标
    /// </summary>
    public string itemIcon;
    /// <summary>
    /// 道具描述
    /// </summary>
    public string itemDescribe;
    /// <summary>
    /// 道具合成ID
    /// </summary>
    public int itemCompoundId;
    /// <summary>
    /// 道具转换价格
    /// </summary>
    public int itemExchangePrice;
}
