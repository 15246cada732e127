/*
 * Row in the skill picker list. SetData shows the skill's coloured name and icon, plus three
 * flags. The flags are: selected (its skillId equals the given id), owned (MgrSkill has a
 * SkillInfo for it) and in use (as reported by MgrHeroCombatConfig). Clicking the row passes both
 * the RefSkill and that SkillInfo to WndSkillList as the current choice, and WndSkillList then
 * calls SetTog on every row to move the selection mark.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SubWndSkillListItem : BaseSubWndItem<WndSkillListItemMono>
{
    RefSkill curRefSkill;
    SkillInfo curSkillInfo;

    #region 重写基类

    /// <summary>
    /// 初始化方法
    /// </summary>
    /// <param name="_baseWnd"></param>
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        _baseWnd.GetComponent<Button>().onClick.RemoveAllListeners();
        _baseWnd.GetComponent<Button>().onClick.AddListener(() =>
        {
            MgrMusic.Instance.SoundPlay((int)EMusicSoundEffect.button_4);
            OnClick(_baseWnd);
        });
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void SetData(RefSkill _info, int _userSkillId)
    {
        curRefSkill = _info;
        CommonFunction.SetObjActive(mono.Obj_Tog, _userSkillId == curRefSkill.skillId);//选中
        CommonFunction.SetText(mono.Txt_Name, "<color=#" + _info.skillFont + ">" + _info.skillName.Trim() + "</color>");
        CommonFunction.SetIcon(mono.Img_Icon, _info.skillIcon);
        curSkillInfo = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(curRefSkill.skillId);
        CommonFunction.SetObjActive(mono.Obj_HadGet, curSkillInfo != null);//拥有
        CommonFunction.SetObjActive(mono.Obj_HadWorking, BaseMgrSingleton<MgrHeroCombatConfig>.Instance.SkillHadWorking(_info.skillId));//正在使用中
    }

    /// <summary>
    /// curSkillInfo is null for a skill without a SkillInfo. It is passed on unchanged, and
    /// WndSkillList's save step ignores a null choice.
    /// </summary>
    private void OnClick(GameObject obj)
    {
        BaseWndSingleton<WndSkillList, WndSkillListMono>.Instance.SetCurRefSkillInfo(curRefSkill, curSkillInfo);
    }

    /// <summary>
    /// Called on every row with the newly chosen id, so only the matching row keeps its mark.
    /// </summary>
    public void SetTog(int _skillId)
    {
        CommonFunction.SetObjActive(mono.Obj_Tog, _skillId == curRefSkill.skillId);
    }

    #endregion
}
