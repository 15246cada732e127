/*
 * Shows one reward entry in the reward window and opens item detail on click. SetData switches
 * between the plain chip layout, used when summonType is 0, and the summon layout. For exchanged
 * rewards it plays an animation and, after a delay, reveals the converted currency amount. Show
 * hides the exchange overlay each time, so WndReward calls Show before SetData.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * 奖励界面通用子界面 
 */
public class SubWndRewardItem : BaseSubWndItem<WndRewardItemMono>
{
    /// <summary>
    /// 奖励信息
    /// </summary>
    private RewardInfo info;
    /// <summary>
    /// Taken from the mono in Init and used only to play the exchange animation.
    /// </summary>
    Animator anim;
    /// <summary>
    /// 构造函数
    /// </summary>
    public SubWndRewardItem()
    {
    }

    /// <summary>
    /// 初始化界面控件及内部数据，不会每次打开界面都调用
    /// </summary>
    /// <param name="_baseWnd"></param>
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        _baseWnd.GetComponent<Button>().onClick.RemoveAllListeners();
        _baseWnd.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClick();
        });
        anim = mono.GetComponent<Animator>();
    }

    /// <summary>
    /// 打开界面时初始化相关数据 
    /// </summary>
    public override void Show()
    {
        base.Show();
        // Resets the exchange overlay; SetData re-reveals it after its delay only for rewards that
        // are exchanged.
        CommonFunction.SetObjActive(mono.Obj_Trade, false);
    }

    /// <summary>
    /// 界面显示时关闭时做一些界面控制或数据的清理
    /// </summary>
    public override void Hide()
    {
		base.Hide();
	}


    public void SetData(RewardInfo _info)
    {
        info = _info;
        CommonFunction.SetIcon(mono.Img_ChipIcon, _info.refItem.itemIcon);
        CommonFunction.SetText(mono.Txt_Name, _info.refItem.itemName);
        //一般道具
        CommonFunction.SetText(mono.Txt_Count, _info.itemAddCount.ToString());

        // Any non-zero summonType switches to the non-chip icon and the all-items panel; 0 keeps
        // the chip panel.
        CommonFunction.SetObjActive(mono.Img_NotChipIcon.gameObject, _info.summonType != 0);
        CommonFunction.SetIcon(mono.Img_NotChipIcon, _info.refItem.itemIcon);
        //召唤道具
        if (_info.summonType != 0 && _info.summonType != (int)SummonType.ONE_CLICK && _info.summonType != (int)SummonType.TEN_CLICK)
        {
            CommonFunction.SetText(mono.Txt_Count, "1");
            //英雄召唤卷
            string _name = _info.refItem.itemName;
            //英雄
            if (_info.summonType == (int)SummonType.HERO_SUMMON)
            {
                _name = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(_info.itemId).heroName;
            }
            //技能
            else if (_info.summonType == (int)SummonType.SKILL_SUMMON)
            {
                _name = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_info.itemId).skillName;
            }
            CommonFunction.SetText(mono.Txt_Name, _name);
        }
        CommonFunction.SetObjActive(mono.Obj_AllPanel.gameObject, _info.summonType != 0);
        CommonFunction.SetObjActive(mono.Obj_ChipPanel.gameObject, _info.summonType == 0);
        CommonFunction.SetObjActive(mono.Obj_HeroFrame, _info.summonType == (int)SummonType.HERO_SUMMON);
        CommonFunction.SetObjActive(mono.Obj_SkillFrame, _info.summonType == (int)SummonType.SKILL_SUMMON);
        if (_info.isExchange)
        {
            anim.Play("Subpanel_Reward_Subitem1");
            // The currency total is shown 1.5 seconds later, after the animation. For example, an
            // exchange price of 50 with an exchange count of 3 shows "150".
            BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIRewardListShowExchange, () =>
            {
                CommonFunction.SetObjActive(mono.Obj_Trade, true);
                CommonFunction.SetText(mono.Txt_currency, (_info.refItem.itemExchangePrice * _info.itemExchangeCount).ToString());
            }, 1.5, false);
        }
    }

    private void OnClick()
    {
        // Item ids 1 and 2 open no detail window; any other id opens WndItemDetail with the stored
        // RewardInfo.
        if (info.itemId != 1 && info.itemId != 2)
        {
            BaseWndSingleton<WndItemDetail, WndItemDetailMono>.Instance.SetInfoAndOpen(info);
        }
    }
}
