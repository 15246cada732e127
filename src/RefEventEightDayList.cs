/*
 * Loads the "refEventEightDayList" table into refList, one RefEventEightDay per key, with the key
 * kept as id. AddValue fills the newest record; RewardList stays an unparsed string, and
 * GetDayById scans for a matching id.
 */
using System;
using System.Collections.Generic;

public class RefEventEightDayList : BaseRefDataSingleton<RefEventEightDayList>
{
    protected override string AssetPath
    {
        get
        {
            return "refEventEightDayList";
        }
    }

    public List<RefEventEightDay> refList = new List<RefEventEightDay>();

    /// <summary>
    /// Record that AddValue writes into; it is set by AddKey, so AddKey must come first.
    /// </summary>
    private RefEventEightDay tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefEventEightDay();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "RewardList":
                tempRef.rewardList = _value.GetString();
                break;
            case "Icon":
                tempRef.icon = _value.ToString();
                break;
            case "Title":
                tempRef.title = _value.ToString();
                break;
            case "Type":
                tempRef.type = _value.GetInt();
                break;
        }
    }


    /**
     * 根据id查询出奖励的第N天是什么
    **/
    public RefEventEightDay GetDayById(int ID)
    {
        // Linear scan: with duplicate ids the earliest loaded record wins, and null means no
        // match.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].id == ID)
            {
                return refList[i];
            }
        }
        return null;
    }
}

public class RefEventEightDay
{
    public int id;
    public string rewardList;
    public string icon;
    public string title;
    public int type;

}
