/*
 * Loads the "refRandomRobotName" table into refList and hands out a random name from it.
 */
using System.Collections.Generic;


public class RefRandomRobotName : BaseRefDataSingleton<RefRandomRobotName>
{
    protected override string AssetPath
    {
        get
        {
            return "refRandomRobotName";
        }
    }

    public List<RefRandomRobotNameInfo> refList = new List<RefRandomRobotNameInfo>();

    private RefRandomRobotNameInfo tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefRandomRobotNameInfo();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            // Replaces the key stored by AddKey.
            case "Id":
                tempRef.id = _value.GetInt();
                break;

            case "Name":
                tempRef.name = _value.GetString();
                break;
        }
    }

    public string GetRandomName()
    {
        // UnityEngine.Random.Range with ints excludes the maximum, so any index from 0 to Count-1
        // can come back. With an empty list, Range returns 0 and indexing throws
        // ArgumentOutOfRangeException.
        return refList[UnityEngine.Random.Range(0,refList.Count)].name;
    }
}

[System.Serializable]
public class RefRandomRobotNameInfo
{
    public int id;
    public string name;
}
