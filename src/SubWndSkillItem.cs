/*
 * Grid cell for one skill in the skill window. SetData records the RefSkill and its id, colours
 * the name with the skill's font colour, and shows either an owned marker or a masked cell with a
 * fragment count and progress slider. Clicking the cell plays a sound and opens SubWndSkillDetail
 * filled with the same skill.
 */
using System;
using IO.Operations;
using UnityEngine;
using UnityEngine.UI;

public class SubWndSkillItem : BaseSubWndItem<WndSkillItemMono>
{
    public int GetId
    {
        get { return _Id; }
    }


    private int _Id;
    private RefSkill _refSkill;

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        // Listeners are cleared before one is added, so calling Init again on the same object does
        // not stack click handlers.
        _baseWnd.GetComponent<Button>().onClick.RemoveAllListeners();
        _baseWnd.GetComponent<Button>().onClick.AddListener(() =>
        {
            MgrMusic.Instance.SoundPlayShot((int)EMusicSoundEffect.button_4);
            _onClickExchange(_baseWnd);
        });
    }

    public void SetData(RefSkill _refItem)
    {
        _refSkill = _refItem;
        _Id = _refItem.id;
        SkillInfo _skillInfo = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(_refItem.skillId);

        // skillFont goes into a rich-text colour tag, so a value of ff0000 produces
        // <color=#ff0000>Name</color>.
        CommonFunction.SetText(mono.skillName, "<color=#" + _refItem.skillFont + ">" + _refItem.skillName.Trim() + "</color>");
        CommonFunction.SetIcon(mono.skillIcon, _refItem.skillIcon);

        CommonFunction.SetObjActive(mono.skillTranslate, false);
        CommonFunction.SetObjActive(mono.skillFragSymbol, false);

        // The mask covers cells for skills the player has no SkillInfo for.
        CommonFunction.SetObjActive(mono.Obj_Mask, _skillInfo == null);

        if (_skillInfo == null)
        {
            CommonFunction.SetObjActive(mono.skillFragSymbol, true);
            ItemInfo _info = BaseMgrSingleton<MgrItem>.Instance.GetItemInfoByItemId(_refItem.costItemId);
            int _curCount = 0;
            if (_info != null)
            {
                _curCount = _info.count;
            }
            CommonFunction.SetText(mono.skillCurCount, _curCount.ToString());
            CommonFunction.SetText(mono.skillMaxCount, _refItem.skillExchangeCost.ToString());

            CommonFunction.SetObjActive(mono.skillSlider.gameObject, true);
            // Float division as in the detail popup: holding 4 of 8 fragments sets the slider to
            // 0.5.
            mono.skillSlider.value = _curCount / float.Parse(_refItem.skillExchangeCost.ToString());
        }
        else
        {
            CommonFunction.SetObjActive(mono.skillTranslate, true);
            CommonFunction.SetObjActive(mono.skillSlider.gameObject, false);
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

    void _onClickExchange(GameObject go)
    {
        // The popup is opened first and then filled with this cell's stored skill.
        BaseWndSingleton<SubWndSkillDetail, WndSkillDetailMono>.Instance.OnOpen();
        BaseWndSingleton<SubWndSkillDetail, WndSkillDetailMono>.Instance.SetData(_refSkill);
    }

}
