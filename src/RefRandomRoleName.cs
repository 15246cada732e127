/*
 * Loads the "refRandomRoleNameList" table, reading only its lowercase name column, and
 * getRandomName returns the name of a random entry.
 */
using System.Collections.Generic;


public class RefRandomRoleNameList : BaseRefDataSingleton<RefRandomRoleNameList>
{
    protected override string AssetPath
    {
        get
        {
            return "refRandomRoleNameList";
        }
    }

    public List<RefRandomRoleName> refList = new List<RefRandomRoleName>();

    private RefRandomRoleName tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefRandomRoleName();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "name":
                tempRef.name = _value.GetString();
                break;
        }

    }

    protected override void LoadSuccess()
    {
    }

    public string getRandomName() {
        // The int overload excludes the maximum, giving an index from 0 to Count-1; an empty list
        // yields 0 and the next line throws.
        int random = UnityEngine.Random.Range(0, refList.Count);
        return refList[random].name;
    }
}

[System.Serializable]
public class RefRandomRoleName
{
    public int id;
    public string name;
}
