/*
 * Picker for the skill in one of three combat slots. SetInfo takes the skill now in the slot and
 * the slot index, and shows that slot's title. It then lists every SkillInfo from MgrSkill's
 * sorted list as SubWndSkillListItem rows and marks the current one. Clicking a row calls
 * SetCurRefSkillInfo, which updates the name and description and moves the mark. The save button
 * writes the choice to MgrHeroCombatConfig and then closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WndSkillList : BaseWndSingleton<WndSkillList, WndSkillListMono>
{
    List<SubWndSkillListItem> list;
    RefSkill curRefSkill;
    int index;
    SkillInfo curSkillInfo;
    /// <summary>
    /// Holds the slot's skill as it was when SetInfo ran, so saving can tell whether the choice
    /// changed.
    /// </summary>
    SkillInfo rememberSkillInfo ;
    //index 1234-主动位置

    #region 重写基类

    /// <summary>
    /// 初始化方法
    /// </summary>
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        // 初始化成员变量
        list = new List<SubWndSkillListItem>();

        // 关闭按钮
        CommonFunction.SetButtonClick(mono.Btn_Close, (obj) =>
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.Btn_Save, (obj) => 
        {
            SaveSkill();
            OnClose();
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
        // Both windows are checked, so each one that is visible underneath gets its model shown
        // again.
        if (BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.IsShow)
        {
            BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.ShowModel(true);
        }
        if (BaseWndSingleton<WndRobotMatch, WndRobotMatchMono>.Instance.IsShow)
        {
            BaseWndSingleton<WndRobotMatch, WndRobotMatchMono>.Instance.ShowModel(true);
        }
    }

    #endregion

    #region 自定义方法

    void SaveSkill()
    {
        // This is a reference comparison: if the current choice is the same object that was passed
        // to SetInfo, nothing is saved.
        if(rememberSkillInfo == curSkillInfo)
        {
            return;
        }
        // A null choice (a skill without a SkillInfo) or an index other than 1, 2 or 3 also saves
        // nothing.
        if (curSkillInfo != null)
        {
            if (index == 1)
            {
                BaseMgrSingleton<MgrHeroCombatConfig>.Instance.UpdateCombatSkill1(curSkillInfo.skillId);
            }
            else if (index == 2)
            {
                BaseMgrSingleton<MgrHeroCombatConfig>.Instance.UpdateCombatSkill2(curSkillInfo.skillId);
            }
            else if (index == 3)
            {
                BaseMgrSingleton<MgrHeroCombatConfig>.Instance.UpdateCombatSkill3(curSkillInfo.skillId);
            }
        }
    }

    /// <summary>
    /// 设置数据信息
    /// </summary>
    public void SetInfo(SkillInfo _curInfo, int _index)
    {
        index = _index;
        CommonFunction.SetObjActive(mono.Obj_Title1, index == 1);
        CommonFunction.SetObjActive(mono.Obj_Title2, index == 2);
        CommonFunction.SetObjActive(mono.Obj_Title3, index == 3);
        List<SkillInfo> _list = BaseMgrSingleton<MgrSkill>.Instance.GetSortList();

        int _newCount = _list.Count;
        rememberSkillInfo = _curInfo;
        // This runs before the rows are refreshed. On the first call the list is still empty, so
        // only the texts change and the rows get their mark from SetData's skillId argument
        // instead.
        SetCurRefSkillInfo(_curInfo.refSkill,_curInfo);
        int _oldCount = list.Count;
        // Same pooling as WndSkill: extra rows are created, existing ones refilled, and surplus
        // ones hidden below.
        for (int i = 0; i < _newCount; i++)
        {
            if (i > _oldCount - 1)
            {
                // 刚好
                GameObject _go = CommonFunction.GetItemWnd(mono.Grid_Parents.gameObject, mono.Item_Prefabs.gameObject);
                //在这里添加脚本，等同于添加子界面
                SubWndSkillListItem _subItem = new SubWndSkillListItem();
                _subItem.Init(_go);
                // _curInfo must not be null, because its refSkill.skillId decides which row is
                // marked.
                _subItem.SetData(_list[i].refSkill, _curInfo.refSkill.skillId);
                _subItem.Show();
                list.Add(_subItem);
            }
            else
            {
                list[i].SetData(_list[i].refSkill, _curInfo.refSkill.skillId);
                list[i].Show();
            }
        }
        // 将多余的物体隐藏
        for (int i = _newCount; i < _oldCount; i++)
        {
            list[i].Hide();
        }
    }

    /// <summary>
    /// Called both by SetInfo and by a row click, so the description and the marks always follow
    /// the latest choice.
    /// </summary>
    public void SetCurRefSkillInfo(RefSkill _refSkill, SkillInfo _info)
    {
        curRefSkill = _refSkill;
        curSkillInfo = _info;

        CommonFunction.SetText(mono.Txt_Name, curRefSkill.skillName);
        CommonFunction.SetText(mono.Txt_Des, curRefSkill.skillDescribe);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetTog(curRefSkill.skillId);
        }
    }


    #endregion

}
