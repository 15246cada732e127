/*
 * Loads the per-skill numeric table (values, ranges, timings, buff strings, button type) into
 * refList. AddKey creates a row with the key as id, and AddValue fills the most recent row by
 * column name, skipping null cells. Rows are found by id or by skillId with linear scans;
 * RefSkillList uses the skillId lookup to read skillButtonType when it draws random skills.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefSkillInfoList : BaseRefDataSingleton<RefSkillInfoList>
{
    public List<RefSkillInfo> refList = new List<RefSkillInfo>();
    private RefSkillInfo tempRef;

    protected override string AssetPath
    {
        get { return "refSkillInfo"; }
    }


    /// <summary>
    /// Each key appends a new row before its values arrive, so refList keeps file order.
    /// </summary>
    protected override void AddKey(int _id)
    {
        tempRef = new RefSkillInfo();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {

        switch (_name)
        {
            case "Id":
                // Read without the IsNull check the other columns have; it replaces the id taken
                // from AddKey.
                tempRef.id = _value.GetInt();
                break;
            case "SkillId":
                // A null cell leaves the field at its default (0, 0f, false or null), so callers
                // cannot tell a blank cell from an explicit zero.
                if (!_value.IsNull())
                {
                    tempRef.skillId = _value.GetInt();
                }
                break;
            case "SkillValue":
                if (!_value.IsNull())
                {
                    tempRef.skillValue = _value.GetInt();
                }
                break;
            case "SkillValueRate":
                if (!_value.IsNull())
                {
                    tempRef.skillValueRate = _value.GetFloat();
                }
                break;
            case "SkillTarget":
                if (!_value.IsNull())
                {
                    tempRef.skillTarget = _value.GetInt();
                }
                break;
            case "SkillHitNum":
                if (!_value.IsNull())
                {
                    tempRef.skillHitNum = _value.GetInt();
                }
                break;
            case "SkillRange":
                if (!_value.IsNull())
                {
                    tempRef.skillRange = _value.GetFloat();
                }
                break;
            case "SkillCDTimes":
                if (!_value.IsNull())
                {
                    tempRef.skillCDTimes = _value.GetFloat();
                }
                break;
            case "SkillDestroyTimes":
                if (!_value.IsNull())
                {
                    tempRef.skillDestroyTimes = _value.GetFloat();
                }
                break;
            case "SkillAttackDelayTimes":
                if (!_value.IsNull())
                {
                    tempRef.skillAttackDelayTimes = _value.GetFloat();
                }
                break;
            case "SkillDoNotMoveWhenAttack":
                if (!_value.IsNull())
                {
                    // Read as a JSON boolean, not as a 0/1 integer like SkillIsReady in the skill
                    // table.
                    tempRef.skillDoNotMoveWhenAttack = _value.GetBoolean();
                }
                break;
            case "SkillContinueTime":
                if (!_value.IsNull())
                {
                    tempRef.skillContinueTime = _value.GetFloat();
                }
                break;
            case "SkillBuffEffectList":
                if (!_value.IsNull())
                {
                    // The five buff columns are stored as unparsed strings; splitting them is up
                    // to the code that reads the row.
                    tempRef.skillBuffEffectList = _value.GetString();
                }
                break;
            case "SkillBuffEffectValue":
                if (!_value.IsNull())
                {
                    tempRef.skillBuffEffectValue = _value.GetString();
                }
                break;
            case "SkillBuffEffectCount":
                if (!_value.IsNull())
                {
                    tempRef.skillBuffEffectCount = _value.GetString();
                }
                break;
            case "SkillBuffEffectInterval":
                if (!_value.IsNull())
                {
                    tempRef.skillBuffEffectInterval = _value.GetString();
                }
                break;
            case "SkillBuffEffectTime":
                if (!_value.IsNull())
                {
                    tempRef.skillBuffEffectTime = _value.GetString();
                }
                break;
            case "SkillAniNum":
                if (!_value.IsNull())
                {
                    tempRef.skillAniNum = _value.GetInt();
                }
                break;
            // The column is named RefreshRate but fills skillRefreshRate.
            case "RefreshRate":
                if (!_value.IsNull())
                {
                    tempRef.skillRefreshRate = _value.GetFloat();
                }
                break;
			case "SkillButtonType":
				if (!_value.IsNull())
				{
					// RefSkillList.GetRandomSkill accepts DEFAULT skills only when this value is 1
					// or 2.
					tempRef.skillButtonType = _value.GetInt();
				}
				break;
        }
    }

    protected override void LoadSuccess()
    {
        
    }

    public RefSkillInfo GetRefSkillInfoById(int _id)
    {
        // Returns the first row whose id matches, or null.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].id == _id)
            {
                return refList[i];
            }
        }

        return null;
    }

    public RefSkillInfo GetRefSkillInfoBySkillId(int _skillId)
    {
        // Returns the first row with this skillId, so later rows sharing it are never reached; a
        // null result makes RefSkillList drop that skill from its random draws.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].skillId == _skillId)
            {
                return refList[i];
            }
        }

        return null;
    }
}
