/*
 * Keeps the player's owned skills in one list and syncs it with the server. Init resets the list
 * and requests the full list. GetSkillListResult and AddSkillResult merge replies into the list: a
 * SkillInfo already held with the same skillId is updated in place, otherwise a new one is added.
 * Both then broadcast UIRefreshSkillInfo so windows redraw. GetSortList orders skills by quality
 * and moves equipped ones to the front, using the loadout held by MgrHeroCombatConfig.
 */
using System.Collections.Generic;
using IO.Operations;
using LitJson;
using UnityEngine;

 
public class MgrSkill : BaseMgrSingleton<MgrSkill>
{
    public List<SkillInfo> list;

    public void Init()
    {
        list = new List<SkillInfo>();
      
        ReqSkillList();
    }
    /// <summary>
    /// 请求技能列表
    /// </summary>
    public void ReqSkillList()
    {
        JsonValue _value = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MySkills, MySubOperationCode.GetList, _value,true);
    }

    /// <summary>
    /// 添加技能
    /// </summary>
    /// <param name="_skillId">技能id</param>
    public void ReqSkillAddItem(int _skillId)
    {
        JsonValue _value = new JsonValue();
        _value.Add(CommonProtocolKey.SkillId, _skillId);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MySkills, MySubOperationCode.AddItem, _value,true);
    }

    #region smoke

    /// <summary>
    /// 根据技能id 获取 技能信息
    /// </summary>
    /// <param name="_skillId"></param>
    /// <returns></returns>
    public SkillInfo GetSkillInfo(int _skillId)
    {
        // Linear search by skillId; returns null when the skill is not owned.
        for (int i = 0; i < list.Count; i++)
        {
            if (_skillId == list[i].skillId)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取排序后的技能列表(装备中的排在最前)
    /// </summary>
    /// <returns></returns>
    public List<SkillInfo> GetSortList()
    {
        // Sorts the shared list itself, ascending by refSkill.skillQuality.
        list.Sort(SortSkillList);
        List<SkillInfo> skillList = new List<SkillInfo>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].skillId == BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill1.skillId ||
                list[i].skillId == BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill2.skillId ||
                list[i].skillId == BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill3.skillId)
            {
                // Each equipped skill is inserted at index 0, so equipped skills come first in
                // reverse sorted order. For example, sorted A (equipped), B, C (equipped) gives C,
                // A, B.
                skillList.Insert(0, list[i]);
            }
            else
            {
                skillList.Add(list[i]);
            }
        }
        return skillList;
    }
    /// <summary>
    /// 技能排序
    /// </summary>
    /// <param name="info1"></param>
    /// <param name="Info2"></param>
    /// <returns></returns>
    public int SortSkillList(SkillInfo info1, SkillInfo Info2)
    {
        return info1.refSkill.skillQuality.CompareTo(Info2.refSkill.skillQuality);
    }

    /// <summary>
    /// 获取技能列表返回服务器消息解析
    /// </summary>
    /// <param name="jsonData"></param>
    public void GetSkillListResult(JsonValue jsonData)
    {
        // Unlike the relation and rank handlers, this loop starts at index 0. Null entries are
        // skipped.
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            if (jsonData.Get(i).IsNull())
            {
                continue;
            }

            SkillInfo _skillInfo;
            JsonValue _value = jsonData.Get(i);

            int skillId = _value.Get(CommonProtocolKey.SkillId).GetInt();
            _skillInfo = GetSkillInfo(skillId);
            // Existing entries are updated in place, so references other code holds to a SkillInfo
            // stay current.
            if (_skillInfo == null)
            {
                _skillInfo = CommomJsonToObj.GetSkillInfo(_value);
                if (_skillInfo.refSkill == null)
                {
                    // A skill with no reference data is logged by id but still added to the list.
                    Debug.LogError(_skillInfo.skillId);
                }
                list.Add(_skillInfo);
            }
            else
            {
                _skillInfo.ReSetInfo(_value);
            }
            
        }


        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshSkillInfo);
    }

    /// <summary>
    /// 添加技能返回服务器消息解析
    /// </summary>
    /// <param name="jsonData"></param>
    public void AddSkillResult(JsonValue jsonData)
    {
        
        SkillInfo _skillInfo;
        JsonValue _value = jsonData.Get(0);
        // ErrorCode 1 is the success case here. Any other code only logs, and the list is left
        // unchanged.
        if (_value.Get("ErrorCode").GetInt() == 1)
        {
            if (!_value.IsNull())
            {
                int skillId = _value.Get(CommonProtocolKey.SkillId).GetInt();
                _skillInfo = GetSkillInfo(skillId);
                if (_skillInfo == null)
                {
                    _skillInfo = CommomJsonToObj.GetSkillInfo(_value);
                    if (_skillInfo.refSkill == null)
                    {
                        Debug.LogError(_skillInfo.skillId);
                    }
                    list.Add(_skillInfo);
                }
                else
                {
                    _skillInfo.ReSetInfo(_value);
                }
            }

            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshSkillInfo);
        }
        else
        {
            Debug.LogError("AddSkill ||| errorCode :" + _value.Get("ErrorCode").GetString());
        }
    }
    #endregion
}
