/*
 * Skill collection window with one tab per skill type. Each tab button sets _currSkillType and
 * rebuilds the grid. SetSkillList highlights the matching tab, fetches the sorted active skills of
 * that type from RefSkillList and fills SubWndSkillItem cells. Existing cells are reused, and more
 * are created only when needed. While the window is open it listens for UIRefreshSkillInfo and
 * re-runs SetSkillList each time that broadcast arrives.
 */
using System.Collections.Generic;
using IO.Operations;
using UnityEngine;


public class WndSkill : BaseWndSingleton<WndSkill, WndSkillMono>
{
    List<SubWndSkillItem> list;
    /// <summary>
    /// Holds the enum's default value until a tab is clicked, so the first open lists that type.
    /// </summary>
    SkillActiveType _currSkillType;

    #region 重写方法

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        mono.isALLWnd = false;
        foreach (skillToggleInfo _toggle in mono.toggleList)
        {
            if (_toggle == null || _toggle.skillObj == null)
                continue;
            CommonFunction.SetButtonClick(_toggle.skillObj, (GameObject _go) => 
            {
                // The lambda captures the loop's _toggle, so each button selects its own type.
                _currSkillType = _toggle.skillType;
                SetSkillList();
            });
        }

        list = new List<SubWndSkillItem>();
    }

    public override void OnOpen()
    {
        base.OnOpen();
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshSkillInfo, RefreshInfo);
        SetSkillList();
    }

    public override void OnClose()
    {
        base.OnClose();
        // The listener is removed on close and registered again on each open, so broadcasts are
        // handled only while the window is shown.
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshSkillInfo);
    }

    private void SetSkillList()
    {
        foreach (skillToggleInfo _toggle in mono.toggleList)
        {
            if (_toggle == null || _toggle.skillObj == null)
                continue;
            if (_toggle.skillType == _currSkillType)
            {
                CommonFunction.SetObjActive(_toggle.toggleObj, true);
                CommonFunction.SetObjActive(_toggle.toggleImg, true);
            }
            else
            {
                CommonFunction.SetObjActive(_toggle.toggleObj, false);
                CommonFunction.SetObjActive(_toggle.toggleImg, false);
            }
        }
        List<RefSkill> _skillInfos = BaseRefDataSingleton<RefSkillList>.Instance.GetSortList(MySkillType.ACTIVE, _currSkillType);
        int _newCount = _skillInfos.Count;
        int _oldCount = list.Count;
        // Pooling example: with 5 existing cells and 8 skills, cells 0 to 4 are refilled and 5 to
        // 7 are created. With 8 cells and 5 skills, cells 5 to 7 are hidden but kept for later.
        for (int i = 0; i < _newCount; i++)
        {
            if (i > _oldCount - 1)
            {
                // 刚好
                GameObject _go = CommonFunction.GetItemWnd(mono.grid.gameObject, mono.prefab.gameObject);
                SubWndSkillItem _subItem = new SubWndSkillItem();
                _subItem.Init(_go);
                _subItem.SetData(_skillInfos[i]);
                _subItem.Show();
                list.Add(_subItem);
            }
            else
            {
                list[i].Show();
                list[i].SetData(_skillInfos[i]);
            }
        }
        for (int i = _newCount; i < _oldCount; i++)
        {
            list[i].Hide();
        }
    }

    #endregion

    #region 自定义方法

    private void RefreshInfo(params object[] _obj)
    {
        SetSkillList();
    }

    #endregion
}
