/*
 * Shows one reward of a mail, either as a whole item or as a fragment panel. WndMailDetail reuses
 * these rows and calls SetData once for each entry of a mail's reward list.
 */
using UnityEngine;

public class SubWndMailDetailItem : BaseSubWndItem<WndMailDetailItemMono>
{
	public SubWndMailDetailItem ()
	{
		
	}

	public override void Init (GameObject _baseWnd)
	{
		base.Init (_baseWnd);
	}

	public override void Show ()
	{
		base.Show ();
	}

	public override void Hide ()
	{
		base.Hide ();
	}


	public void SetData (ItemInfo _item){
		// Defaults for a plain item are set first: the raw count, the item icon on both image
		// slots, both frames hidden and the item's own name. The branches below only override
		// these.
		CommonFunction.SetText (mono.Txt_Count, _item.count.ToString ());
		//非兑换的物品
		CommonFunction.SetIcon (mono.Img_ChipIcon, _item.refItem.itemIcon);
		CommonFunction.SetIcon (mono.Img_NotChipIcon, _item.refItem.itemIcon);
		CommonFunction.SetObjActive (mono.Obj_HeroFrame, false);
		CommonFunction.SetObjActive (mono.Obj_SkillFrame, false);
		CommonFunction.SetText (mono.Txt_Name, _item.refItem.itemName);
		bool isShowAll = true;
		//兑换的物品
		if (_item.refItem.itemId == 1 || _item.refItem.itemId == 2) {
		} else {
			// Ids under 10000 are looked up as skills and all other ids as heroes, both through
			// itemCompoundId. If the count equals the exchange cost, for example 30 pieces against
			// a cost of 30, the row shows the finished skill or hero with a count of "1". Any
			// other count keeps the fragment panel.
			if (_item.refItem.itemId < 10000) {
				//技能碎片
				var itemSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId (_item.refItem.itemCompoundId);
				if (_item.count == itemSkill.skillExchangeCost) {
					CommonFunction.SetText (mono.Txt_Count, "1");
					CommonFunction.SetObjActive (mono.Obj_SkillFrame, true);
					CommonFunction.SetText (mono.Txt_Name, itemSkill.skillName);
				} else {
					isShowAll = false;
				}
			} else {
				//英雄碎片
				var itemHero = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId (_item.refItem.itemCompoundId);
				if (_item.count == itemHero.heroExchangeCost) {
					CommonFunction.SetText (mono.Txt_Count, "1");
					CommonFunction.SetObjActive (mono.Obj_HeroFrame, true);
					CommonFunction.SetText (mono.Txt_Name, itemHero.heroName);
				} else {
					isShowAll = false;
				}
			}
		}
	
		CommonFunction.SetObjActive (mono.Obj_AllPanel, isShowAll);
		CommonFunction.SetObjActive (mono.Obj_ChipPanel, !isShowAll);
	}


}
