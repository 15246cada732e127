/*
 * Loads the skill buff table into refList and finds rows by id or by buff type with linear scans.
 * AddKey creates each row and AddValue then fills it by column name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RefSkillBuffList : BaseRefDataSingleton<RefSkillBuffList>
{
    public List<RefSkillBuff> refList = new List<RefSkillBuff>();
    private RefSkillBuff tempRef;

    protected override string AssetPath
    {
        get { return "refSkillBuff"; }
    }


    protected override void AddKey(int _id)
    {
        tempRef = new RefSkillBuff();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "Id":
                tempRef.id = _value.GetInt();
                break;
            case "BuffName":
                // Null cells are skipped, so the field keeps its default: null for the strings,
                // the enum's zero value for buffType.
                if (!_value.IsNull())
                {
                    tempRef.buffName = _value.GetString();
                }
                break;
            case "BuffType":
                if (!_value.IsNull())
                {
                    // Case-insensitive enum parse; a name not in SkillEffectType makes Enum.Parse
                    // throw.
                    tempRef.buffType = (SkillEffectType)Enum.Parse(typeof(SkillEffectType), _value.GetString(), true);
                }
                break;
            case "BuffIcon":
                if (!_value.IsNull())
                {
                    tempRef.buffIcon = _value.GetString();
                }
                break;
            case "BuffEffect":
                if (!_value.IsNull())
                {
                    tempRef.buffEffect = _value.GetString();
                }
                break;
                
        }
    }

    protected override void LoadSuccess()
    {
        
    }

    public RefSkillBuff GetRefSkillBuffById(int _id)
    {
        // The first row with the id wins; null when none matches.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].id == _id)
            {
                return refList[i];
            }
        }

        return null;
    }

    public RefSkillBuff GetRefSkillBuffByType(SkillEffectType _buffType)
    {
        // Several rows may share a type; only the first in file order is returned.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].buffType == _buffType)
            {
                return refList[i];
            }
        }

        return null;
    }
}
