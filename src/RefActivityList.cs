/*
 * Fills refList with one RefActivity per row of the "refActivityList" table. AddKey starts a row
 * by creating a record, appending it and storing the key as id. Each later AddValue call writes
 * one column into that newest record, and unknown column names are ignored. Nothing further
 * happens after loading, and the list keeps load order.
 */
using System.Collections.Generic;

public class RefActivityList : BaseRefDataSingleton<RefActivityList>
{
    protected override string AssetPath
    {
        get
        {
            return "refActivityList";
        }
    }

    public List<RefActivity> refList = new List<RefActivity>();

    /// <summary>
    /// Row being filled; AddKey must run before any AddValue, or the field writes throw
    /// NullReferenceException.
    /// </summary>
    private RefActivity tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefActivity();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "ActivityName":
                tempRef.ActivityName = _value.GetString();
                break;
            case "ActivityIcon":
                tempRef.ActivityIcon = _value.GetString();
                break;
            case "ActivityContent":
                tempRef.ActivityContent = _value.GetString();
                break;
            // The time columns are stored as the raw integers from the table, with no conversion.
            case "StartTime":
                tempRef.StartTime = _value.GetInt();
                break;
            case "StartShowTime":
                tempRef.StartShowTime = _value.GetInt();
                break;
            case "EndTime":
                tempRef.EndTime = _value.GetInt();
                break;
            case "EndShowTime":
                tempRef.EndShowTime = _value.GetInt();
                break;
        }
    }

    protected override void LoadSuccess()
    {
    }
}

public class RefActivity
{
    public int id;
    public string ActivityName;
    public string ActivityIcon;
    public string ActivityContent;
    public int StartTime;
    public int EndTime;
    public int StartShowTime;
    public int EndShowTime;
}
