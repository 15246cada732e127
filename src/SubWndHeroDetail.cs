/*
 * Shows a detail panel for one hero from WndHero's sorted list: name, description, stat pips,
 * skill, a 3D model, and either an owned marker or fragment progress with an exchange button.
 * SetData stores the hero and its index in WndHero.Instance.sortList and SetHeroInfo fills the
 * panel. The left and right buttons step that index through the same list and refill the panel.
 * The model comes from a MgrModel callback, is kept in a field shared with OnClose, and is
 * destroyed on close or when a new one replaces it.
 */
using UnityEngine;

public class SubWndHeroDetail : BaseWndSingleton<SubWndHeroDetail,WndHeroDetailMono>
{

    /// <summary>
    /// Hero currently displayed; OnGetClick reads its ids and exchange cost from here.
    /// </summary>
    private RefHero _refHero;

    private GameObject model;

    /// <summary>
    /// Position of the displayed hero in WndHero.Instance.sortList. The arrow buttons step from it,
    /// so it only matches that list while the list keeps the order it had when SetData was called.
    /// </summary>
    private int heroIndex;


    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnClose, OnCloseClick);
        CommonFunction.SetButtonClick(mono.btnGet, OnGetClick);
        CommonFunction.SetButtonClick(mono.Btn_Left, OnLeftClick);
        CommonFunction.SetButtonClick(mono.Btn_Right, OnRightClick);

    }


    public override void OnOpen()
    {
        base.OnMidOpen();
    }

    public override void OnClose()
    {
        base.OnMidClose();
        Object.Destroy(model);
    }

    private void OnCloseClick(GameObject obj)
    {
        OnClose();
    }

    private void OnGetClick(GameObject obj)
    {
        // The exchange only goes ahead for a hero with no HeroInfo, meaning not owned. The
        // fragment count is read again here, and the request is sent only if at least
        // heroExchangeCost of costItemId is held. The panel closes whether or not a request was
        // sent.
        HeroInfo info = BaseMgrSingleton<MgrHero>.Instance.GetHeroInfo(_refHero.heroId);

        if (info == null)
        {
            ItemInfo itemInfo = BaseMgrSingleton<MgrItem>.Instance.GetItemInfoByItemId(_refHero.costItemId);
            int itemCount = 0;

            if (itemInfo != null)
            {
                itemCount = itemInfo.count;
            }

            if (itemCount >= _refHero.heroExchangeCost)
            {
                BaseMgrSingleton<MgrHero>.Instance.ReqHeroAddItem(_refHero.heroId);
            }

        }

        OnClose();

    }

    private void OnLeftClick(GameObject obj)
    {

        // At index 0 the hero stays the same and only the buttons are checked again.
        int nextIndex = heroIndex - 1;
        if (nextIndex >= 0)
        {
            SetHeroInfo(WndHero.Instance.sortList[nextIndex]);
            heroIndex = nextIndex;
        }

        // SetHeroInfo checked the buttons with the old heroIndex, because heroIndex is assigned
        // after it; this call checks them again with the new index.
        CheckBtnEnable(nextIndex);


    }

    private void OnRightClick(GameObject obj)
    {

        int nextIndex = heroIndex + 1;
        if (nextIndex <= WndHero.Instance.sortList.Count - 1)
        {
            SetHeroInfo(WndHero.Instance.sortList[nextIndex]);
            heroIndex = nextIndex;
        }

        CheckBtnEnable(nextIndex);

    }

    /// <summary>
    /// The left button shows when an earlier entry exists and the right one when a later entry
    /// exists. With 5 heroes, index 0 shows only right, index 4 only left and index 2 both.
    /// </summary>
    private void CheckBtnEnable(int nextIndex)
    {

        CommonFunction.SetObjActive(mono.Btn_Left, nextIndex - 1 >= 0);
        CommonFunction.SetObjActive(mono.Btn_Right, nextIndex + 1 <= WndHero.Instance.sortList.Count - 1);

    }

    public void SetData(RefHero _refItem, int _index)
    {
        this._refHero = _refItem;

        // heroIndex is set before SetHeroInfo so that its button check uses the index of the hero
        // being shown.
        heroIndex = _index;

        SetHeroInfo(_refItem);
    }

    /// <summary>
    /// The state-dependent objects are all hidden first and then only those for this hero are shown
    /// again. This way, switching from an owned to an unowned hero leaves nothing from the previous
    /// one visible.
    /// </summary>
    private void SetHeroInfo(RefHero _refItem)
    {
        _refHero = _refItem;

        CheckBtnEnable(heroIndex);


        HeroInfo heroInfo = BaseMgrSingleton<MgrHero>.Instance.GetHeroInfo(_refItem.heroId);
        CommonFunction.SetText(mono.heroName, _refItem.heroName.Trim());
        CommonFunction.SetText(mono.heroDes, _refItem.heroDescribe.Trim());
        CommonFunction.SetObjActive(mono.translateObj, false);
        CommonFunction.SetObjActive(mono.symbolFragObj, false);
        CommonFunction.SetObjActive(mono.fragSlider.gameObject, false);

        CommonFunction.SetObjActive(mono.btnGet, false);
        CommonFunction.SetObjActive(mono.btnClose, false);

        // No HeroInfo means the hero is not owned: show fragment progress, and offer the exchange
        // button only when enough fragments are held, otherwise only the close button.
        if (heroInfo == null)
        {

            CommonFunction.SetObjActive(mono.symbolFragObj, true);
            CommonFunction.SetObjActive(mono.fragSlider.gameObject, true);
            ItemInfo itemInfo = BaseMgrSingleton<MgrItem>.Instance.GetItemInfoByItemId(_refItem.costItemId);

            int itemCount = 0;

            if (itemInfo != null)
            {
                itemCount = itemInfo.count;
            }
            else
            {
                itemCount = 0;
            }

            CommonFunction.SetText(mono.currentFrag, itemCount.ToString());
            CommonFunction.SetText(mono.maxFrag, _refItem.heroExchangeCost.ToString());
            // Fill is fragments held divided by the cost as a float; for example, 30 of 50 gives
            // 0.6.
            mono.fragSlider.value = (itemCount / float.Parse(_refItem.heroExchangeCost.ToString()));

            if (itemCount >= _refItem.heroExchangeCost)
            {
                CommonFunction.SetObjActive(mono.btnGet, true);
            }
            else
            {
                CommonFunction.SetObjActive(mono.btnClose, true);
            }

        }
        else
        {
            CommonFunction.SetObjActive(mono.translateObj, true);
            CommonFunction.SetObjActive(mono.btnClose, true);
        }


        ShowModel(_refItem);

        // Each stat row lights the first InitHp, InitAp or InitSp pips of its list and hides the
        // rest. For example, InitHp 3 with 5 pips shows pips 0 to 2, and a value above the list
        // length lights them all.
        for (int i = 0; i < mono.initHpList.Count; i++)
        {

            if (i < _refItem.InitHp)
            {
                CommonFunction.SetObjActive(mono.initHpList[i], true);
            }
            else
            {
                CommonFunction.SetObjActive(mono.initHpList[i], false);
            }

        }

        for (int i = 0; i < mono.initApList.Count; i++)
        {

            if (i < _refItem.InitAp)
            {
                CommonFunction.SetObjActive(mono.initApList[i], true);
                
            }
            else
            {
                CommonFunction.SetObjActive(mono.initApList[i], false);
            }

        }

        for (int i = 0; i < mono.initSpList.Count; i++)
        {

            if (i < _refItem.InitSp)
            {
                CommonFunction.SetObjActive(mono.initSpList[i], true);
                
            }
            else
            {
                CommonFunction.SetObjActive(mono.initSpList[i], false);
            }

        }

        RefSkill refSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_refItem.heroSkillId);

        // If the skill id has no entry, the skill icon, name and text keep whatever the previous
        // hero set.
        if (refSkill != null)
        {
            CommonFunction.SetIcon(mono.skillIcon, refSkill.skillIcon);
            CommonFunction.SetText(mono.skillName, refSkill.skillName);
            CommonFunction.SetText(mono.skillDes, refSkill.skillDescribe);
        }



    }

    private void ShowModel(RefHero _refItem)
    {
        // The previous model is destroyed inside the callback, right before the new prefab is
        // instantiated.
        BaseMgrSingleton<MgrModel>.Instance.GetModelObj(_refItem.heroModel, (item) =>
        {
            Object.Destroy(model);

            model = Object.Instantiate(item.obj);
            ModelMono modelMono = model.GetComponent<ModelMono>();
            modelMono.enabled = true;
            // Parented under the anchor, placed at local x and y 0 with z -999, and scaled evenly
            // by the window's modelScale.
            model.transform.SetParent(mono.Obj_Achors.transform);
            Vector3 pos = model.transform.localPosition;
            pos.z = -999;
            pos.y = 0;
            pos.x = 0;
            model.transform.localPosition = pos;
            Vector3 scale = model.transform.localScale;
            scale.x = mono.modelScale;
            scale.y = mono.modelScale;
            scale.z = mono.modelScale;
            model.transform.localScale = scale;


            // Moves the model and all its descendants to layer 5, Unity's built-in UI layer.
            Transform[] allChilds = model.GetComponentsInChildren<Transform>();
            foreach (Transform child in allChilds)
            {
                child.gameObject.layer = 5;
            }


        });
    }

}
