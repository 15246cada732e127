/*
 * Loads the skill table into refList, sorts it by quality on load, and builds skill lists for
 * menus and random draws. GetSortList filters by type, activation type and readiness and moves
 * skills found in MgrSkill's list to the front. The GetRandomSkill overloads keep ready skills of
 * one type that also have a RefSkillInfo row, then draw without repeats; one overload also holds
 * back passive skills already listed three times. The draws read RefSkillInfoList, so with that
 * table empty no skill passes.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Operations;
using System;

public class RefSkillList : BaseRefDataSingleton<RefSkillList>
{
    public List<RefSkill> refList = new List<RefSkill>();
    private RefSkill tempRef;

    protected override string AssetPath
    {
        get { return "refSkillsList"; }
    }


    /// <summary>
    /// AddValue has no Id case, so id stays the key passed here.
    /// </summary>
    protected override void AddKey(int _id)
    {
        tempRef = new RefSkill();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "SkillId":
                tempRef.skillId = _value.GetInt();
                break;
            case "SkillName":
                tempRef.skillName = _value.GetString();
                break;
            case "SkillType":
                // Case-insensitive parse without a null check; a name outside MySkillType makes
                // Enum.Parse throw.
                tempRef.skillType = (MySkillType)Enum.Parse(typeof(MySkillType), _value.GetString(), true);
                break;
            case "SkillIcon":
                tempRef.skillIcon = _value.GetString();
                break;
            case "SkillModel":
                tempRef.skillModel = _value.GetString();
                break;
            case "SkillDescribe":
                tempRef.skillDescribe = _value.GetString();
                break;
            case "SkillActiveType":
                tempRef.skillActiveType = (SkillActiveType)Enum.Parse(typeof(SkillActiveType), _value.GetString(), true);
                break;
            case "CostItemId":
                if (!_value.IsNull())
                {
                    tempRef.costItemId = _value.GetInt();
                }
                break;
            case "SkillExchangeCost":
                if (!_value.IsNull())
                {
                    tempRef.skillExchangeCost = _value.GetInt();
                }
                break;
            case "SkillLvl":
                if (!_value.IsNull())
                {
                    tempRef.skillLvl = _value.GetInt();
                }
        		break;
            case "SkillFont":
                if (!_value.IsNull())
                {
                    tempRef.skillFont = _value.GetString();
                }
                break;
            case "SkillQuality":
                if (!_value.IsNull())
                {
                    tempRef.skillQuality = _value.GetInt();
                }
                break;
            case "SkillIsReady":
                if (!_value.IsNull())
                {
                    // Only a value of exactly 1 marks the skill ready; 0, 2 or a null cell leave
                    // it false.
                    tempRef.skillIsReady = _value.GetInt()==1;
                }
                break;
		}
    }

    protected override void LoadSuccess()
    {
        // Sorts by skillQuality descending, e.g. qualities 3, 5, 4 become 5, 4, 3; List.Sort is
        // unstable, so skills of equal quality may not keep file order.
        refList.Sort((RefSkill a, RefSkill b) =>
        {
            return b.skillQuality.CompareTo(a.skillQuality);
        });
    }

    public RefSkill GetRefSkillBySkillId(int _SkillId)
    {
        // Linear scan returning the first row with the skillId, else null.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].skillId == _SkillId)
            {
                return refList[i];
            }
        }

        return null;
    }

    public List<RefSkill> GetSortList(MySkillType _skillType, SkillActiveType _activeType)
    {
        bool isOwned = false;
        List<RefSkill> _returnList = new List<RefSkill>();
        for (int i = 0; i < refList.Count; i++)
        {
            RefSkill tSkill = refList[i];
            if (tSkill == null)
            {
                continue;
            }
            // SkillActiveType.NONE works as a wildcard that accepts every activation type.
            if (_activeType != SkillActiveType.NONE && _activeType != tSkill.skillActiveType)
            {
                continue;
            }
            if (tSkill.skillIsReady && tSkill.skillType == _skillType)
            {
                isOwned = false;
                // A skill found in MgrSkill's list is inserted at index 0, otherwise appended.
                // With sorted refList A (quality 5, owned), B (4), C (3, owned) the result is C,
                // A, B: owned skills come first in reverse quality order, the rest keep quality
                // order.
                for (int j = 0; j < BaseMgrSingleton<MgrSkill>.Instance.list.Count; j++)
                {
                    if (refList[i].skillId == BaseMgrSingleton<MgrSkill>.Instance.list[j].skillId)
                    {
                        _returnList.Insert(0, refList[i]);
                        isOwned = true;
                    }
                }
                if (!isOwned)
                {                    
                    _returnList.Add(refList[i]);
                }
            }
        }

        return _returnList;
    }

    public List<RefSkill> GetRandomSkill(MySkillType _skillType, int _selectNum)
    {
        List<RefSkill> _skillList = new List<RefSkill>();
        List<RefSkill> _returnList = new List<RefSkill>();

        foreach (var item in refList)
        {
            if (item == null)
            {
                continue;
            }

            // Candidates must be ready, of the requested type and have a RefSkillInfo row; DEFAULT
            // skills also need skillButtonType 1 or 2.
            if (item.skillIsReady && item.skillType == _skillType)
            {
                RefSkillInfo refSkillInfo = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(item.skillId);
                if (refSkillInfo != null)
                {
                    if (_skillType == MySkillType.DEFAULT)
                    {                      
                        if (refSkillInfo.skillButtonType == 1 || refSkillInfo.skillButtonType == 2)
                        {
                            _skillList.Add(item);
                        }
                    }
                    else
                    {
                        _skillList.Add(item);
                    }
                }                
            }
        }

        // Draws without replacement by removing each pick. _selectNum must not exceed the
        // candidate count: once the list is empty, Next(0) returns 0 and indexing the empty list
        // throws.
        System.Random random = new System.Random();
        for (int i = 0; i < _selectNum; i++)
        {
            RefSkill skill = _skillList[random.Next(_skillList.Count)];
            _returnList.Add(skill);
            _skillList.Remove(skill);
        }
        return _returnList;
    }

    //解决技能最多三个被动技能的问题
    public List<RefSkill> GetRandomSkill(MySkillType _skillType, int _selectNum, List<int> _passiveSkillIdList)
    {
        List<RefSkill> _skillList = new List<RefSkill>();
        List<RefSkill> _returnList = new List<RefSkill>();

        foreach (var item in refList)
        {
            if (item == null)
            {
                continue;
            }

            if (item.skillIsReady && item.skillType == _skillType)
            {
                RefSkillInfo refSkillInfo = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(item.skillId);
                if (refSkillInfo != null)
                {
                    if (_skillType == MySkillType.DEFAULT)
                    {
                        if (refSkillInfo.skillButtonType == 1 || refSkillInfo.skillButtonType == 2)
                        {
                            _skillList.Add(item);
                        }
                    }
                    else if (_skillType == MySkillType.PASSIVE)
                    {
                        // Counts how often this skill's id appears in _passiveSkillIdList: with 7,
                        // 7 skill 7 stays a candidate, with 7, 7, 7 its count of 3 drops it.
                        int count = 0;
                        foreach (int id in _passiveSkillIdList)
                        {
                            if (refSkillInfo.skillId == id)
                            {
                                count++;
                            }
                        }

                        if (count < 3)
                        {
                            _skillList.Add(item);
                        }
                    }
                    else
                    {
                        _skillList.Add(item);
                    }
                }
            }
        }

        // Seeds from the time of day written as digits: 13:05:07.123 becomes 130507123, and the
        // largest value, 235959999, still fits in an int.
        System.Random random = new System.Random(int.Parse(DateTime.Now.ToString("HHmmssfff")));
        for (int i = 0; i < _selectNum; i++)
        {
            RefSkill skill = _skillList[random.Next(_skillList.Count)];
            _returnList.Add(skill);
            _skillList.Remove(skill);
        }
        return _returnList;
    }
}


/// <summary>
/// 技能表结构
/// </summary>
[System.Serializable]
public class RefSkill
{
    /// <summary>
    /// Row key from AddKey; lookups in RefSkillList go by skillId instead.
    /// </summary>
    public int id;
    /// <summary>
    /// 技能ID
    /// </summary>
    public int skillId;
    /// <summary>
    /// 技能名称
    /// </summary>
    public string skillName;
    /// <summary>
    /// 技能类型
    /// </summary>
    public MySkillType skillType;
    /// <summary>
    /// 技能图标
    /// </summary>
    public string skillIcon;
    /// <summary>
    /// 技能模型
    /// </summary>
    public string skillModel;
    /// <summary>
    /// 技能描述
    /// </summary>
    public string skillDescribe;
    /// <summary>
    /// 技能激活类型
    /// </summary>
    public SkillActiveType skillActiveType;
    /// <summary>
    /// 兑换需要使用的物品ID
    /// </summary>
    public int costItemId;
    /// <summary>
    /// 兑换需要的物品数量
    /// </summary>
    public int skillExchangeCost;
    /// <summary>
    /// 需要的等级
    /// </summary>
    public int skillLvl;
    /// <summary>
    /// 显示在UI上的字
    /// </summary>
    public string skillFont;
    /// <summary>
    /// 品质
    /// </summary>
    public int skillQuality;
    /// <summary>
    /// True only when the SkillIsReady column holds 1; GetSortList and GetRandomSkill keep only
    /// ready skills.
    /// </summary>
    public bool skillIsReady;
}
