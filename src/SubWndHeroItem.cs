/*
 * One card in the hero list shows a hero's colored name and icon, plus either an owned marker or
 * fragment progress for unowned heroes. WndHero calls SetData with the hero and its index in
 * sortList. Clicking the card plays a sound, opens SubWndHeroDetail and passes it the same hero
 * and index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubWndHeroItem : BaseSubWndItem<WndHeroItemMono>
{
    private int _Id;
    private RefHero _refHero;

    private int index;

    public int GetId
    {
        get
        {
            return _Id;
        }
    }

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);

        // Removing existing listeners first leaves exactly one click handler on the button.
        _baseWnd.GetComponent<Button>().onClick.RemoveAllListeners();
        _baseWnd.GetComponent<Button>().onClick.AddListener(delegate
        {
            //点击音效
            MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click, 1f);
            _onClickExchange(_baseWnd);
        });

        
    }

    public void SetData(RefHero _refItem, int _index)
    {
        _refHero = _refItem;

        this._Id = _refItem.id;

        index = _index;

        HeroInfo heroInfo = BaseMgrSingleton<MgrHero>.Instance.GetHeroInfo(_refItem.heroId);
        // heroFont is inserted as the hex part of a rich-text color tag, so it is expected without
        // a leading #.
        CommonFunction.SetText(mono.heroName, "<color=#"+ _refItem.heroFont + ">" +  _refItem.heroName.Trim() + "</color>");
        CommonFunction.SetIcon(mono.heroIcon, _refItem.heroIcon);

        CommonFunction.SetObjActive(mono.heroTranslate, false);
        CommonFunction.SetObjActive(mono.heroFragSymbol, false);

        // The mask covers cards of heroes the player does not own.
        CommonFunction.SetObjActive(mono.Obj_Mask, heroInfo == null);

        if (heroInfo == null)
        {

            CommonFunction.SetObjActive(mono.heroFragSymbol, true);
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

            CommonFunction.SetText(mono.heroCurCount, itemCount.ToString());
            CommonFunction.SetText(mono.heroMaxCount, _refItem.heroExchangeCost.ToString());

            CommonFunction.SetObjActive(mono.heroSlider.gameObject, true);

            // Same fill as the detail panel: fragments held divided by heroExchangeCost; for
            // example, 10 of 40 gives 0.25.
            mono.heroSlider.value = (itemCount / float.Parse(_refItem.heroExchangeCost.ToString()));
        }
        else
        {
            CommonFunction.SetObjActive(mono.heroTranslate, true);
            CommonFunction.SetObjActive(mono.heroSlider.gameObject, false);
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    //  按钮回调

    private void _onClickExchange(GameObject go)
    {
        // The panel is opened first, then filled with this card's hero and its list index.
        SubWndHeroDetail.Instance.OnOpen();
        SubWndHeroDetail.Instance.SetData(_refHero, index);
    }

}
