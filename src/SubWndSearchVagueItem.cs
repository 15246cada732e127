/*
 * Shows a list of users from a fuzzy search, using a pool of row objects that grows as needed.
 * Rows are cloned from Obj_Item under Grid_Parents and kept for reuse; extra rows are hidden
 * rather than destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubWndSearchVagueItem : BaseSubWndItem<WndSearchVagueMono>
{
    /// <summary>
    /// Created in Init, so SetInfoAndOpen must not run before Init.
    /// </summary>
    private List<SubSubWndSearchVagueItem> SubWndList;
	/// <summary>
	/// 构造函数
	/// </summary>
	public SubWndSearchVagueItem()
	{
	}

    /// <summary>
	/// 初始化界面控件及内部数据，不会每次打开界面都调用
	/// </summary>
	/// <param name="_baseWnd"></param>
	public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        SubWndList = new List<SubSubWndSearchVagueItem>();
        CommonFunction.SetButtonClick(mono.Btn_Close, (go) =>
        {
            BaseWndSingleton<WndSearch, WndSearchMono>.Instance.OnClose();
        });
    }

    /// <summary>
    /// 打开界面时初始化相关数据 
    /// </summary>
    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// 界面显示时关闭时做一些界面控制或数据的清理
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }

    public void SetInfoAndOpen(List<UserInfo> userList)
    {
        Show();
        int count = userList.Count;
        int subCount = SubWndList.Count;
        for (int i = 0; i < count; i++)
        {
            // Existing rows are reused and new ones created only past the pool size. With 2 pooled
            // rows and 4 users, rows 0–1 are refilled and rows 2–3 are created. With 4 pooled rows
            // and 1 user, row 0 is refilled and rows 1–3 are hidden.
            if (i > subCount - 1)
            {
                GameObject wnd = CommonFunction.GetItemWnd(mono.Grid_Parents.gameObject, mono.Obj_Item.gameObject);
                SubSubWndSearchVagueItem node = new SubSubWndSearchVagueItem();
                node.Init(wnd);
                node.SetData(userList[i]);
                node.Show();
                SubWndList.Add(node);
            }
            else
            {
                SubWndList[i].SetData(userList[i]);
                SubWndList[i].Show();
            }
        }
        for (int i = count; i < subCount; i++)
        {
            SubWndList[i].Hide();
        }
    }
}
