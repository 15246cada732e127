/*
 * Loads the "refHeadIcon" table into refList, one RefHeadIcon per key, holding only the
 * HeadIconName column. The key itself is not stored, so entries are told apart only by list
 * position, which follows load order.
 */
using System.Collections.Generic;


public class RefHeadIconList : BaseRefDataSingleton<RefHeadIconList>
{
    protected override string AssetPath
    {
        get
        {
            return "refHeadIcon";
        }
    }

    public List<RefHeadIcon> refList = new List<RefHeadIcon>();

    private RefHeadIcon tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefHeadIcon();
        refList.Add(tempRef);
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "HeadIconName":
                tempRef.iconName = _value.GetString();
                break;              
        }
    }
}

public class RefHeadIcon
{
    public string iconName;
}
