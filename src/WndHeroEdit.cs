/*
 * Hero selection for combat: WndHeroEdit lists the owned heroes as SubWndHeroEdit cards, shows the
 * chosen hero's model and own skill plus three configured skill slots, and opens WndSkillList to
 * change a slot. The same card type also serves WndRobotMatch. Each card checks which of the two
 * windows reports IsShow to decide whose current hero it compares against and whose display it
 * updates. Choosing a different owned hero sends its id to MgrHeroCombatConfig.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubWndHeroEdit : BaseSubWndItem<WndHeroItemMono>
{
    /// <summary>
    /// Player's record for this card's hero, or null when it is not owned; a click only changes the
    /// combat hero when this is set.
    /// </summary>
    private HeroInfo curHeroInfo;

    /// <summary>
    /// Public so WndHeroEdit.SetHeroTogList can match cards by heroId.
    /// </summary>
    public RefHero curRefHero;

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);

        _baseWnd.GetComponent<Button>().onClick.RemoveAllListeners();
        _baseWnd.GetComponent<Button>().onClick.AddListener(delegate
            {
                // 点击音效
                MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1f);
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

    public void SetData(RefHero _info)
    {
        curRefHero = _info;

        CommonFunction.SetText(mono.heroName, "<color=#" + _info.heroFont + ">" + _info.heroName.ToString().Trim() + "</color>");
        CommonFunction.SetIcon(mono.heroIcon, _info.heroIcon);

        curHeroInfo = BaseMgrSingleton<MgrHero>.Instance.GetHeroInfo(_info.heroId);
        CommonFunction.SetObjActive(mono.heroTranslate, curHeroInfo != null );

        // WndHeroEdit is checked first when both windows report IsShow; if neither does, the
        // selection mark keeps its previous state.
        if (WndHeroEdit.Instance.IsShow)
        {
            CommonFunction.SetObjActive(mono.Tog_Select, curRefHero.heroId == WndHeroEdit.Instance.curHeroInfo.heroId);
        }

        else if (WndRobotMatch.Instance.IsShow)
        {
            CommonFunction.SetObjActive(mono.Tog_Select, curRefHero.heroId == WndRobotMatch.Instance.curHeroInfo.heroId);
        }
    }

    private void OnClick(GameObject obj)
    {

        if (WndHeroEdit.Instance.IsShow)
        {

            // Clicking the hero already in combat, or one not owned, sends no update.
            if (curHeroInfo != null && curHeroInfo.heroId != BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curHero.heroId)
            {
                BaseMgrSingleton<MgrHeroCombatConfig>.Instance.UpdateCombatHeroId(curHeroInfo.heroId);
            }

        }

        else if (WndRobotMatch.Instance.IsShow)
        {

            if (curHeroInfo != null && curHeroInfo.heroId != BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curHero.heroId)
            {
                BaseMgrSingleton<MgrHeroCombatConfig>.Instance.UpdateCombatHeroId(curHeroInfo.heroId);
            }

            // The robot-match window is refreshed with the clicked hero even when no update was
            // sent.
            WndRobotMatch.Instance.SetCurHeroInfo(curRefHero);
            WndRobotMatch.Instance.SetHeroTogList(curRefHero.heroId);

        }

    }

}


public class WndHeroEdit : BaseWndSingleton<WndHeroEdit, WndHeroEditMono>
{
    private List<SubWndHeroEdit> list;

    /// <summary>
    /// Combat hero taken at the last SetInfo; cards compare against it in SetData while this window
    /// reports IsShow.
    /// </summary>
    public HeroInfo curHeroInfo;

    private GameObject model;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        list = new List<SubWndHeroEdit>();

        CommonFunction.SetButtonClick(mono.Btn_Skill1, OnClickSkill1Edit);
        CommonFunction.SetButtonClick(mono.Btn_Skill2, OnClickSkill2Edit);
        CommonFunction.SetButtonClick(mono.Btn_Skill3, OnClickSkill3Edit);

        CommonFunction.SetButtonClick(mono.Btn_Close, obj => 
            {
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
        // After removing its own model, it hands the display back to WndTeam's model.
        Object.Destroy(model);

        WndTeam.Instance.ShowModel(true);
    }

    public void SetInfo()
    {
        // curHeroInfo is assigned before the card loop because both new and reused cards compare
        // against it in SetData. SetHeroTogList here only reaches cards built by earlier calls.
        List<HeroInfo> allList = BaseMgrSingleton<MgrHero>.Instance.GetSortList();

        int rCount = allList.Count;
        int WCount = list.Count;

        curHeroInfo = BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curHero;
        SetCurHeroInfo(curHeroInfo.refHero);
        SetHeroTogList(curHeroInfo.refHero.heroId);

        for (int i = 0; i < rCount; i++)
        {

            if (i > WCount - 1)
            {
                GameObject go = CommonFunction.GetItemWnd(mono.Grid_HeroList.gameObject, mono.Obj_HeroPrefabs.gameObject);

                SubWndHeroEdit item = new SubWndHeroEdit();
                item.Init(go);
                item.SetData(allList[i].refHero);
                item.Show();

                list.Add(item);

            }

            else
            {
                list[i].SetData(allList[i].refHero);
                list[i].Show();
            }

        }

        // Extra pooled cards are hidden; for example, with 6 cards and 4 heroes, cards 4 and 5 are
        // hidden.
        for (int i = rCount; i < WCount; i++)
        {
            list[i].Hide();
        }

        // Each slot reads its icon through curSkillN.refSkill, so all three slots need a
        // configured skill that has reference data.
        CommonFunction.SetIcon(mono.Img_SkillIcon1, BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill1.refSkill.skillIcon);
        CommonFunction.SetIcon(mono.Img_SkillIcon2, BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill2.refSkill.skillIcon);
        CommonFunction.SetIcon(mono.Img_SkillIcon3, BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill3.refSkill.skillIcon);

    }

    public void SetCurHeroInfo(RefHero _refHero)
    {

        // The previous model is destroyed inside the callback when the new prefab arrives. The
        // copy is then centred under Obj_MoblePos at z -999, scaled by ModelScale, and moved with
        // all children to layer 5, Unity's built-in UI layer.
        BaseMgrSingleton<MgrModel>.Instance.GetModelObj(_refHero.heroModel, (item) =>
            {
                Object.Destroy(model);

                model = Object.Instantiate(item.obj);
                ModelMono modelMono = model.GetComponent<ModelMono>();
                modelMono.enabled = true;
                model.transform.SetParent(mono.Obj_MoblePos.transform);
                Vector3 pos =  model.transform.localPosition;
                pos.z = -999;
                pos.x = 0;
                pos.y = 0;
                model.transform.localPosition = pos;
                Vector3 scale = model.transform.localScale;
                scale.x = mono.ModelScale;
                scale.y = mono.ModelScale;
                scale.z = mono.ModelScale;
                model.transform.localScale = scale;

                Transform[] allChilds = model.GetComponentsInChildren<Transform>();
                foreach (Transform child in allChilds)
                {
                    child.gameObject.layer = 5;
                }


            });


        CommonFunction.SetText(mono.Txt_Name, _refHero.heroName);
        CommonFunction.SetText(mono.Txt_Des, _refHero.heroDescribe);

        // refSkill is used without a null check, so heroSkillId is expected to resolve in
        // RefSkillList.
        RefSkill refSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_refHero.heroSkillId);
       
        CommonFunction.SetText(mono.Txt_SkillSelfName, refSkill.skillName);
        CommonFunction.SetText(mono.Txt_SkillSelfDes, refSkill.skillDescribe);
        CommonFunction.SetIcon(mono.Img_SkillSelf, refSkill.skillIcon);



    }

    /// <summary>
    /// Marks only the card whose hero id matches; if no card matches, all of them end up unmarked.
    /// </summary>
    public void SetHeroTogList(int _heroId)
    {
        for (int i = 0; i < list.Count; i++)
        {
            CommonFunction.SetObjActive(list[i].mono.Tog_Select, list[i].curRefHero.heroId == _heroId);
        }
    }

    /// <summary>
    /// Each skill button opens the skill list with its slot number (1, 2 or 3) and that slot's
    /// current skill, then hides this window's model anchor.
    /// </summary>
    private void OnClickSkill1Edit(GameObject obj)
    {
        WndSkillList.Instance.OnOpen();
        WndSkillList.Instance.SetInfo(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill1, 1);
        ShowModel(false);
    }

    private void OnClickSkill2Edit(GameObject obj)
    {
        WndSkillList.Instance.OnOpen();
        WndSkillList.Instance.SetInfo(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill2, 2);
        ShowModel(false);
    }

    private void OnClickSkill3Edit(GameObject obj)
    {
        WndSkillList.Instance.OnOpen();
        WndSkillList.Instance.SetInfo(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill3, 3);
        ShowModel(false);
    }

    /// <summary>
    /// Toggles the model anchor rather than the model instance, so the setting also applies to a
    /// model attached to it later.
    /// </summary>
    public void ShowModel(bool _isShow)
    {
        CommonFunction.SetObjActive(mono.Obj_MoblePos, _isShow);
    }
}
