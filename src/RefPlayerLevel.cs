/*
 * Loads the "refPlayerLeve" table into refList of per-hero level rows holding experience and stat
 * values with their rate columns. AddKey stores the row key as id, which an Id column then
 * overwrites; every other column is skipped when null, leaving 0. Two lookups scan refList in load
 * order, one by id and one by hero and level, each returning the first match or null. Nothing is
 * sorted or indexed after loading.
 */
using System;
using System.Collections.Generic;

public class RefPlayerLevelList : BaseRefDataSingleton<RefPlayerLevelList>
{
    protected override string AssetPath
    {
        get
        {
            return "refPlayerLeve";
        }
    }

    public List<RefPlayerLevel> refList = new List<RefPlayerLevel>();

    /// <summary>
    /// Row that AddValue writes into; AddKey must run first.
    /// </summary>
    private RefPlayerLevel tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefPlayerLevel();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            // Replaces the key AddKey stored, so lookups by id use this column when the table has
            // it.
            case "Id":
                tempRef.id = _value.GetInt();
                break;

            case "HeroId":
                if (!_value.IsNull())
                {
                    tempRef.heroId = _value.GetInt();
                }
                break;

            case "Level":
                if (!_value.IsNull())
                {
                    tempRef.level = _value.GetInt();
                }
                break;
            case "LevelExp":
                if (!_value.IsNull())
                {
                    // Experience is read as a long, unlike the other whole-number columns.
                    tempRef.levelExp = _value.GetLong();
                }
                break;
            case "LevelScaleRate":
                if (!_value.IsNull())
                {
                    // Rates and speed are read as floats and stored unchanged.
                    tempRef.levelScaleRate = _value.GetFloat();
                }
                break;
            case "LevelSpeed":
                if (!_value.IsNull())
                {
                    tempRef.levelSpeed = _value.GetFloat();
                }
                break;
            case "LevelSpeedRate":
                if (!_value.IsNull())
                {
                    tempRef.levelSpeedRate = _value.GetFloat();
                }

                break;
            case "LevelHp":
                if (!_value.IsNull())
                {
                    tempRef.levelHp = _value.GetInt();
                }

                break;
            case "LevelHpRate":
                if (!_value.IsNull())
                {
                    tempRef.levelHpRate = _value.GetFloat();
                }

                break;
            case "LevelArmor":
                if (!_value.IsNull())
                {
                    tempRef.levelArmor = _value.GetInt();
                }

                break;
            case "LevelArmorRate":
                if (!_value.IsNull())
                {
                    tempRef.levelArmorRate = _value.GetFloat();
                }

                break;
            case "LevelAp":
                if (!_value.IsNull())
                {
                    tempRef.levelAp = _value.GetInt();
                }

                break;
            case "LevelApRate":
                if (!_value.IsNull())
                {
                    tempRef.levelApRate = _value.GetFloat();
                }
                break;
        }
    }

    protected override void LoadSuccess()
    {
    }

    /// <summary>
    /// Matches id only, so with duplicate ids the earliest loaded row is returned.
    /// </summary>
    public RefPlayerLevel GetRefPlayerLevelById(int _id)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].id == _id)
            {
                return refList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Despite sharing the name, this overload matches heroId and level together. For example, (5,
    /// 3) returns the first row with heroId 5 and level 3, or null if that hero has no such level.
    /// </summary>
    public RefPlayerLevel GetRefPlayerLevelById(int _heroId,int _lvl)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            // Rows whose HeroId or Level cell was null hold 0, so asking for hero 0 or level 0 can
            // match them.
            if (refList[i].heroId == _heroId && refList[i].level == _lvl)
            {
                return refList[i];
            }
        }
        return null;
    }
}

[Serializable]
public class RefPlayerLevel
{
    /// <summary>
    /// Row key from AddKey or the Id column; GetRefPlayerLevelById(int) searches on it.
    /// </summary>
    public int id;
    /// <summary>
    /// 英雄Id
    /// </summary>
    public int heroId;
    /// <summary>
    /// 当前等级
    /// </summary>
    public int level;
    /// <summary>
    /// 升级所需要经验
    /// </summary>
    public long levelExp;
    /// <summary>
    /// 比例
    /// </summary>
    public float levelScaleRate;
    /// <summary>
    /// 速度
    /// </summary>
    public float levelSpeed;
    /// <summary>
    /// 随机速度
    /// </summary>
    public float levelSpeedRate;
    /// <summary>
    /// 生命
    /// </summary>
    public int levelHp;
    /// <summary>
    /// 生命随机
    /// </summary>
    public float levelHpRate;
    /// <summary>
    /// 护甲值
    /// </summary>
    public int levelArmor;
    /// <summary>
    /// 护甲值随机
    /// </summary>
    public float levelArmorRate;
    /// <summary>
    /// 攻击值
    /// </summary>
    public int levelAp;
    /// <summary>
    /// 攻击值随机
    /// </summary>
    public float levelApRate;
}
