/*
 * Loads the "refMapList" table into refList of RefMap records and picks a random playable map.
 * AddKey stores the row key as id, but an Id column, when present, overwrites it; null cells leave
 * defaults. GetRandomMapInfo collects ready maps of one type, chosen by the guide flags, and
 * returns one at random or null.
 */
using System;
using System.Collections.Generic;

public class RefMapList : BaseRefDataSingleton<RefMapList>
{
    protected override string AssetPath
    {
        get
        {
            return "refMapList";
        }
    }

    public List<RefMap> refList = new List<RefMap>();

    private RefMap tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefMap();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            // Overwrites the key stored by AddKey.
            case "Id":
                tempRef.id = _value.GetInt();
                break;

            case "MapName":
                if (!_value.IsNull())
                {
                    tempRef.mapName = _value.GetString();
                }
                break;
            case "MapType":
                if (!_value.IsNull())
                {
                    tempRef.mapType = _value.GetInt();
                }

                break;
            case "MapIsReady":
                if (!_value.IsNull())
                {
                    // Only 1 counts as ready; any other number gives false.
                    tempRef.mapIsReady = _value.GetInt() == 1;
                }
                break;
        }
    }

    protected override void LoadSuccess()
    {
    }

    public RefMap GetRandomMapInfo()
    {
        Random _random = new Random();
        List<RefMap> _refMapList = new List<RefMap>();
        foreach (RefMap _map in refList)
        {
           // With both IsOpenGuid flags on, ready maps of type 1 are collected; otherwise ready
           // maps of type 2 are.
           if (MyIOPhotonListener.instance.IsOpenGuid && MgrLogin.Instance.UserInfo.IsOpenGuid == 1)
           {
                if (_map.mapType == 1 && _map.mapIsReady)
                {
                    _refMapList.Add(_map);
                }
           }
           else
            {
                if (_map.mapType == 2 && _map.mapIsReady)
                {
                    _refMapList.Add(_map);
                }
            }
        }
        // Returns null when no map of the chosen type is ready, so callers must handle null.
        if (_refMapList.Count > 0) {
            return _refMapList[_random.Next(_refMapList.Count)];
        }
        return null;
    }

}

[Serializable]
public class RefMap
{
    public int id;

    /// <summary>
    /// 地图名称
    /// </summary>
    public string mapName;

    /// <summary>
    /// 地图类型
    /// </summary>
    public int mapType;

    /// <summary>
    /// 地图是否准备好
    /// </summary>
    public bool mapIsReady;
}
