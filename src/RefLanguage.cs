/*
 * Loads the "refLanguage" table into refList of key/value text pairs, and GetLanguage translates a
 * key by linear scan.
 */
using System.Collections.Generic;

public class RefLanguageList : BaseRefDataSingleton<RefLanguageList>
{
    protected override string AssetPath
    {
        get
        {
            return "refLanguage";
        }
    }

    public List<RefLanguage> refList = new List<RefLanguage>();

    private RefLanguage tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefLanguage();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "LanguageKey":
                tempRef.key = _value.GetString();
                break;
            case "LanguageValue":
                tempRef.value = _value.GetString();
                break;
        }
    }

    /// <summary>
    /// Falls back to returning the key itself, so a missing entry shows the key text. A null _key
    /// never matches and returns null, and a row without LanguageKey makes the scan throw when
    /// reached.
    /// </summary>
    public string GetLanguage(string _key)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].key.Equals(_key))
            {
                return refList[i].value;
            }
        }
        return _key;
    }

    protected override void LoadSuccess()
    {
    }
}

[System.Serializable]
public class RefLanguage
{
    public int id;
    public string key;
    public string value;
}
