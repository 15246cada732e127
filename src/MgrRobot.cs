/*
 * Sends requests to add a robot to a team or remove one. Nothing here handles a reply. An added
 * robot gets a random hero and three random active skills taken from reference data.
 */
using System.Collections.Generic;
using IO.Operations;
using LitJson;
using UnityEngine;
 

public class MgrRobot : BaseMgrSingleton<MgrRobot>
{
    public void Init()
    {

    }
    /// <summary>
    /// 添加队伍中添加机器人
    /// </summary>
    public void ReqAddRobotToTeam(int _teamId)
    {
        JsonValue _value = new JsonValue();
        _value.Add(CommonProtocolKey.TeamId, _teamId);

        // Indexes 0 to 2 are read below, so fewer than three returned skills would throw
        // ArgumentOutOfRangeException.
        List<RefSkill> skillList = BaseRefDataSingleton<RefSkillList>.Instance.GetRandomSkill(MySkillType.ACTIVE, 3);

        RefHero hero = BaseRefDataSingleton<RefHeroList>.Instance.GetRandomHero();
        
        _value.Add(CommonProtocolKey.HeroId, hero.heroId);
        _value.Add(CommonProtocolKey.SkillOneId, skillList[0].skillId);
        _value.Add(CommonProtocolKey.SkillTwoId, skillList[1].skillId);
        _value.Add(CommonProtocolKey.SkillThreeId, skillList[2].skillId);
        
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRobotOp, MySubOperationCode.AddItem, _value,true);
    }
    /// <summary>
    /// 从队伍中删除机器人
    /// </summary>
    public void ReqDelRobotToTeam( int _id)
    {
        JsonValue _value = new JsonValue();
       // Removal sends only the given id, with no team id.
       _value.Add(CommonProtocolKey.Id, _id); 
      
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRobotOp, MySubOperationCode.DeleteItem, _value,true);
    }
    
}
