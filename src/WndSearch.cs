/*
 * Opens the result of a user search in one of two sub-panels. Both panels are built once in OnInit
 * and hidden. ShowResult reads MgrUser's result list: exactly one user goes to the accurate panel,
 * and any other count goes to the vague list. OnClose hides both panels.
 */
using System.Collections.Generic;
using UnityEngine;


public class WndSearch : BaseWndSingleton<WndSearch, WndSearchMono>
{
    /// <summary>
    /// 精准搜索界面
    /// </summary>
    public SubWndSearchAccurateItem AccurateItem;
    /// <summary>
    /// 模糊搜索界面
    /// </summary>
    public SubWndSearchVagueItem VagueItem;
    /// <summary>
    /// 列表数据
    /// </summary>
    public List<UserInfo> list;

    /// <summary>
	/// 构造函数
	/// </summary>
	public WndSearch()
	{
	}

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        AccurateItem = new SubWndSearchAccurateItem();
        AccurateItem.Init(mono.accurateMono.gameObject);
        VagueItem = new SubWndSearchVagueItem();
        VagueItem.Init(mono.VagueMono.gameObject);
        AccurateItem.Hide();
        VagueItem.Hide();
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
        AccurateItem.Hide();
        VagueItem.Hide();
    }

    public void ShowResult()
    {
        OnOpen();
        list = BaseMgrSingleton<MgrUser>.Instance.curSearchUserInfoList;
        // Zero results also take the vague path; it then shows no rows and hides all pooled ones.
        if (list.Count == 1)
        {
            AccurateItem.SetInfoAndOpen(list[0]);
        }
        else
        {
            VagueItem.SetInfoAndOpen(list);
        }
    }
}
