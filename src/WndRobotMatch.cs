/*
 * Window for a match against computer players: it lists the player's heroes, shows the selected
 * hero's model, name, description and built-in skill, and the three equipped skill icons. Opening
 * it blocks server connection through the team manager and fills the view from the hero and
 * combat-config managers. Closing it removes the team room and destroys the model. The fight
 * button sets the battle type to robot fight and creates a room named from the user id and a
 * timestamp, carrying the player's rank level. Skill buttons open the skill list for one slot and
 * hide the model.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Operations;

public class WndRobotMatch : BaseWndSingleton<WndRobotMatch, WndRobotMatchMono>
{
    private GameObject model;
    /// <summary>
    /// Pooled hero rows; rows are created only when heroes outnumber rows, and surplus rows are
    /// hidden, not destroyed.
    /// </summary>
    List<SubWndHeroEdit> list;
    /// <summary>
    /// Hero chosen in this window; SetCurHeroInfo writes its id to the combat config when the two
    /// differ.
    /// </summary>
    public HeroInfo curHeroInfo;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        list = new List<SubWndHeroEdit>();
        CommonFunction.SetButtonClick(mono.Btn_Skill1, OnClickSkill1Edit);
        CommonFunction.SetButtonClick(mono.Btn_Skill2, OnClickSkill2Edit);
        CommonFunction.SetButtonClick(mono.Btn_Skill3, OnClickSkill3Edit);
        CommonFunction.SetButtonClick(mono.Btn_Close, (obj)=> 
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnFight, OnClickFight);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        //在战斗准备时  禁止连接服务器
        BaseMgrSingleton<MgrTeam>.Instance.SetIsCanConnect(false);
        SetInfo();
    }

    void OnClickFight(GameObject obj) {
        // Nothing happens if the player's ranking maps to no rank entry or the team list is empty.
        var _curRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking);
        if (_curRank == null)
        {
            return;
        }

        if (BaseMgrSingleton<MgrTeam>.Instance.teamList.Count == 0)
        {
            return;
        }

        CommonFunction.SetObjActive(mono.Obj_MoblePos, false);
        BaseMgrSingleton<MgrTeam>.Instance.SetCurrBattleType((int)FightType.RobotFight);
        // E.g. user 42 with timestamp T gives room_42_T.
        string matchName = "room_" + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id.ToString() + "_" + BaseMgrSingleton<MgrTeam>.Instance.GenerateTimeStamp();
        // The user list argument is null here, whereas the team room passes the other human
        // members' ids.
        LaunchManager.instance.CreatedRoomWithMyOptions(matchName, "RankLevel", _curRank.levelRank, null);

    }

    public override void OnClose()
    {
        // Room removal is requested before the base close and before the model is destroyed.
        BaseMgrSingleton<MgrTeam>.Instance.ReqTeamRemoveRoom();
        base.OnClose();
        GameObject.Destroy(model);
    }

    public void SetInfo()
    {
        // count is the hero total and lisCount the rows already built; e.g. 5 heroes and 3 rows
        // reuse rows 0 to 2 and create rows 3 and 4, while 2 heroes and 3 rows hide row 2.
        int count = BaseMgrSingleton<MgrHero>.Instance.list.Count;
        int lisCount = list.Count;
        // curHeroInfo is reset to the config's hero on every refresh.
        curHeroInfo = BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curHero;
        //创建之前里面不够的
        for (int i = 0; i < count; i++)
        {
            if (i > lisCount - 1)
            {
                GameObject _obj = CommonFunction.GetItemWnd(mono.Grid_HeroList.gameObject, mono.Obj_HeroPrefabs.gameObject);
                SubWndHeroEdit _sub = new SubWndHeroEdit();
                _sub.Init(_obj);
                _sub.SetData(BaseMgrSingleton<MgrHero>.Instance.list[i].refHero);
                _sub.Show();
                list.Add(_sub);
            }
            else {
                list[i].SetData(BaseMgrSingleton<MgrHero>.Instance.list[i].refHero);
                list[i].Show();
            }
        }
        for (int i = count; i < lisCount; i++)
        {
            list[i].Hide();
        }
        CommonFunction.SetIcon(mono.Img_SkillIcon1,BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill1.refSkill.skillIcon);
        CommonFunction.SetIcon(mono.Img_SkillIcon2,BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill2.refSkill.skillIcon);
        CommonFunction.SetIcon(mono.Img_SkillIcon3,BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill3.refSkill.skillIcon);
        // curHeroInfo was just set from the same config hero, so the id comparison inside
        // SetCurHeroInfo finds no difference on this path.
        SetCurHeroInfo(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curHero.refHero);
    }

    public void SetCurHeroInfo(RefHero _refHero)
    {
        // Writes back only when this window's choice differs from the config's current hero.
        if (curHeroInfo.heroId != BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curHero.heroId)
        {
            BaseMgrSingleton<MgrHeroCombatConfig>.Instance.UpdateCombatHeroId(curHeroInfo.heroId);
        }

        // Same placement as the team slots, but ModelMono stays enabled and the scale comes from
        // this window.
        BaseMgrSingleton<MgrModel>.Instance.GetModelObj(_refHero.heroModel, (UiModelItem item) =>
        {
            {
                GameObject.Destroy(model);
                model = GameObject.Instantiate(item.obj);
                var _modelMono = model.GetComponent<ModelMono>();
                _modelMono.enabled = true;
                model.transform.SetParent(mono.Obj_MoblePos.transform);
                Vector3 pos = model.transform.localPosition;
                pos.z = -999f;
                pos.x = 0;
                pos.y = 0;
                model.transform.localPosition = pos;
                Vector3 _scale = model.transform.localScale;
                _scale.x = mono.ModelScale;
                _scale.y = mono.ModelScale;
                _scale.z = mono.ModelScale;
                model.transform.localScale = _scale;
                Transform[] ts = model.GetComponentsInChildren<Transform>();
                foreach (var t in ts)
                {
                    t.gameObject.layer = 5;
                }
            }
        });
        CommonFunction.SetText(mono.Txt_Name, _refHero.heroName);
        CommonFunction.SetText(mono.Txt_Des, _refHero.heroDescribe);
        // The hero's own skill is looked up by heroSkillId and shown apart from the three equipped
        // skills.
        RefSkill _refSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_refHero.heroSkillId);
        CommonFunction.SetText(mono.Txt_SkillSelfName, _refSkill.skillName);
        CommonFunction.SetText(mono.Txt_SkillSelfDes, _refSkill.skillDescribe);
        CommonFunction.SetIcon(mono.Img_SkillSelf, _refSkill.skillIcon);
    }
    public void SetHeroTogList(int _heroId)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Rows whose hero id matches show the selection toggle; all others hide it, including
            // hidden rows.
            CommonFunction.SetObjActive(list[i].mono.Tog_Select, list[i].curRefHero.heroId == _heroId);
        }
    }
    void OnClickSkill1Edit(GameObject obj)
    {
        BaseWndSingleton<WndSkillList, WndSkillListMono>.Instance.OnOpen();
        // Each skill button passes its current equipped skill and its slot number, 1 to 3.
        BaseWndSingleton<WndSkillList, WndSkillListMono>.Instance.SetInfo(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill1, 1);
        ShowModel(false);
    }
    void OnClickSkill2Edit(GameObject obj)
    {
        BaseWndSingleton<WndSkillList, WndSkillListMono>.Instance.OnOpen();
        BaseWndSingleton<WndSkillList, WndSkillListMono>.Instance.SetInfo(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill2, 2);
        ShowModel(false);
    }
    void OnClickSkill3Edit(GameObject obj)
    {
        BaseWndSingleton<WndSkillList, WndSkillListMono>.Instance.OnOpen();
        BaseWndSingleton<WndSkillList, WndSkillListMono>.Instance.SetInfo(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill3, 3);
        ShowModel(false);
    }

    public void ShowModel(bool _isShow)
    {
        // The model is hidden through its parent anchor; OnClickFight hides the same anchor.
        CommonFunction.SetObjActive(mono.Obj_MoblePos, _isShow);
    }

   
}
