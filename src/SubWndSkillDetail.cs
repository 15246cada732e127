/*
 * Singleton popup showing the details of one skill. SetData stores the RefSkill and shows its
 * name, icon and description. It then shows either an owned marker or the player's fragment
 * progress toward the exchange cost, with a get button only once enough fragments are held.
 * OnGetClick repeats the ownership and count check against current data before it sends the
 * exchange request, and closes the popup in every case. SetData has to run before the get button
 * is used, because OnGetClick reads the stored skill.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class SubWndSkillDetail : BaseWndSingleton<SubWndSkillDetail, WndSkillDetailMono>
{
    private RefSkill _refSkill;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnClose, OnCloseClick);
        CommonFunction.SetButtonClick(mono.btnGet, OnGetClick);
    }

    public override void OnOpen()
    {
        base.OnMidOpen();
    }

    public override void OnClose()
    {
        base.OnMidClose();
    }

    private void OnCloseClick(GameObject obj)
    {
        OnClose();
    }

    private void OnGetClick(GameObject obj)
    {
        // Worked example: with a cost of 10, holding 10 fragments sends the request and holding 9
        // sends nothing. A missing item record counts as 0, and an already owned skill just closes
        // the popup.
        SkillInfo _skillInfo = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(_refSkill.skillId);
        if (_skillInfo == null)
        {
            ItemInfo _info = BaseMgrSingleton<MgrItem>.Instance.GetItemInfoByItemId(_refSkill.costItemId);
            int _curCount = 0;
            if (_info != null)
                _curCount = _info.count;

            if (_curCount >= _refSkill.skillExchangeCost)
            {
                BaseMgrSingleton<MgrSkill>.Instance.ReqSkillAddItem(_refSkill.skillId);
            }
        }
        OnClose();
    }

    /// <summary>
    /// 设置详情页数据
    /// </summary>
    /// <param name="_refItem"></param>
    public void SetData(RefSkill _refItem)
    {
        _refSkill = _refItem;
        SkillInfo _skillInfo = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(_refItem.skillId);

        CommonFunction.SetText(mono.skillName, _refItem.skillName.Trim());
        CommonFunction.SetIcon(mono.skillIcon, _refItem.skillIcon);
        CommonFunction.SetText(mono.skillDes, _refItem.skillDescribe.Trim());

        // Every optional part is hidden first so nothing from a previously shown skill remains;
        // the branches below turn the needed ones back on.
        CommonFunction.SetObjActive(mono.translateObj, false);
        CommonFunction.SetObjActive(mono.symbolFragObj, false);
        CommonFunction.SetObjActive(mono.fragSlider.gameObject, false);
        CommonFunction.SetObjActive(mono.btnGet, false);
        CommonFunction.SetObjActive(mono.btnClose, false);

        if (_skillInfo == null)
        {
            CommonFunction.SetObjActive(mono.symbolFragObj, true);
            CommonFunction.SetObjActive(mono.fragSlider.gameObject, true);
            ItemInfo _info = BaseMgrSingleton<MgrItem>.Instance.GetItemInfoByItemId(_refItem.costItemId);
            int _curCount = 0;
            if (_info != null)
                _curCount = _info.count;
            else
                _curCount = 0;

            CommonFunction.SetText(mono.currentFrag, _curCount.ToString());
            CommonFunction.SetText(mono.maxFrag, _refItem.skillExchangeCost.ToString());
            // The cost is converted to a float through its string form, so this is float division:
            // 3 of 10 fragments gives 0.3 rather than 0.
            mono.fragSlider.value = _curCount / float.Parse(_refItem.skillExchangeCost.ToString());
            // The slider, switched on above, is hidden again once the count reaches the cost, and
            // the get button appears in its place.
            CommonFunction.SetObjActive(mono.fragSlider.gameObject, _curCount < _refItem.skillExchangeCost);

            if (_curCount >= _refItem.skillExchangeCost)
            {
                CommonFunction.SetObjActive(mono.btnGet, true);
                CommonFunction.SetObjActive(mono.btnClose, true);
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
    }


}
