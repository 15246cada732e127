/*
 * Shows lists of rewards, either directly or after an opening animation. Both paths draw items
 * into a pool of SubWndRewardItem rows that grows as needed. The animated path hides the rewards
 * and the close button while a model plays. A timed callback then parses the JSON and shows the
 * results. OnClose restores the default layout and re-enables the summon window's animation.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 奖励界面 
 */
public class WndReward : BaseWndSingleton<WndReward, WndRewardMono>
{
    /// <summary>
    /// 奖励列表
    /// </summary>
    private List<SubWndRewardItem> list;

    /// <summary>
    /// 构造函数
    /// </summary>
    public WndReward()
    {

    }

    /// <summary>
    /// 界面初始化：非界面打开时调用的初始化
    /// </summary>
    /// <param name="_wnd">界面的节点对象</param>
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        list = new List<SubWndRewardItem>();
        CommonFunction.SetButtonClick(mono.Btn_Close, (go) =>
        {
            OnClose();
        });
    }

    /// <summary>
    /// 界面打开时初始化信息 
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        // Makes sure the close button is visible; SetAnimIsPlay hides it again right after calling
        // OnOpen.
        CommonFunction.SetObjActive(mono.Btn_Close, true);
    }

    /// <summary>
    /// 带动作的显示奖励
    /// </summary>
    /// <param name="jsonData"></param>
    public void SetAnimIsPlay(JsonValue jsonData)
    {
        OnOpen();
        CommonFunction.SetObjActive(mono.Obj_Bg, false);
        CommonFunction.SetObjActive(mono.Obj_ModelParents, true);
        CommonFunction.SetObjActive(mono.OBJ_Model, true);
        CommonFunction.SetObjActive(mono.Obj_RewardParents, false);
        CommonFunction.SetObjActive(mono.Btn_Close, false);
        // Runs after mono.AnimTime seconds. The JSON array is parsed only then, into one
        // RewardInfo per element, in array order.
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIWndRewardAnim, () =>
        {
            CommonFunction.SetObjActive(mono.OBJ_Model, false);
            CommonFunction.SetObjActive(mono.Obj_RewardParents, true);
            CommonFunction.SetObjActive(mono.Btn_Close, true);
            //播放一次的奖励音效
            MgrMusic.Instance.SoundPlayShot(2, 1);
            List<RewardInfo> listInfo = new List<RewardInfo>();
            for (int i = 0; i < jsonData.GetLength(); i++)
            {
                RewardInfo info = new RewardInfo(jsonData.Get(i));
                listInfo.Add(info);
            }
            SetReward(listInfo);

        }, mono.AnimTime, false);
    }

    /// <summary>
    /// 设置并显示奖励
    /// </summary>
    /// <param name="_infoList"></param>
    public void SetRewardAndOpen(List<RewardInfo> _infoList)
    {
        OnOpen();
        SetReward(_infoList);
    }

    private void SetReward(List<RewardInfo> _infoList)
    {
        int listCount = _infoList.Count;
        int subCount = list.Count;
        for (int i = 0; i < listCount; i++)
        {
            //如果多余原有子窗口显示，则添加一个
            if (i > subCount - 1)
            {
                // New rows call Show before SetData, and reused rows do the same. Show hides the
                // exchange overlay, and SetData may schedule its delayed reveal, so the reverse
                // order would hide an overlay just set up.
                GameObject wnd = CommonFunction.GetItemWnd(mono.Grid_Parents.gameObject, mono.Obj_Item.gameObject);
                SubWndRewardItem node = new SubWndRewardItem();
                node.Init(wnd);
                node.Show();
                node.SetData(_infoList[i]);
                list.Add(node);
            }
            else
            {
                //显示对应数据项
                list[i].Show();
                list[i].SetData(_infoList[i]);
            }
        }

        // Surplus pooled rows are hidden, not destroyed. For example, 6 pooled rows and 4 rewards
        // leaves rows 4–5 hidden.
        for (int i = listCount; i < subCount; i++)
        {
            //隐藏不需要显示的
            list[i].Hide();
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // Gives animation control back to the summon window if it is still shown underneath.
        if (BaseWndSingleton<WndSummon, WndSummonMono>.Instance.IsShow)
        {
            BaseWndSingleton<WndSummon, WndSummonMono>.Instance.SetAnimEnable(true);
        }
        // Puts back the non-animated layout: background on, model off, rewards shown. This way a
        // later SetRewardAndOpen does not inherit the animated state.
        CommonFunction.SetObjActive(mono.Obj_Bg, true);
        CommonFunction.SetObjActive(mono.Obj_ModelParents, false);
        CommonFunction.SetObjActive(mono.OBJ_Model, false);
        CommonFunction.SetObjActive(mono.Obj_RewardParents, true);
    }
}
