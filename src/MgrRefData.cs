/*
 * Loads the game's data tables in a fixed order. Init fills loadingList with the singleton of each
 * table type and starts StartLoadTable as a coroutine through the main manager. StartLoadTable
 * calls Init on the first table, then moves to the next each time the current one reports
 * IsLoaded, so a table starts only after the previous one has finished. With the 18 tables listed,
 * the loop ends at curCount 17, right after the last table has been started. The list is then
 * cleared and set to null, so Init must run again before another StartLoad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 表格数据管理器
/// </summary>
public class MgrRefData : BaseMgrSingleton<MgrRefData>
{
    /// <summary>
    /// 加载表列表
    /// </summary>
    private List<RefBase> loadingList;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // The order of these Add calls is the load order.
        loadingList = new List<RefBase>();
        loadingList.Add(BaseRefDataSingleton<RefItemList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefHeroList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefRankList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefSkillList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefLanguageList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefActivityList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefEventEightDayList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefHeadIconList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefMusicList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefPlayerLevelList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefSkillBuffList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefSkillInfoList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefMapList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefRandomRobotName>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefTasksList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefDayTaskList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefRandomTipsList>.Instance);
        loadingList.Add(BaseRefDataSingleton<RefTaskRewardList>.Instance);
        StartLoad();
    }
    /// <summary>
    /// 开始加载
    /// </summary>
    public void StartLoad()
    {
        BaseMgrSingleton<MgrInputController>.Instance.mgrMain.StartCoroutineGame(StartLoadTable());
    }
    public IEnumerator StartLoadTable()
    {
        int curCount = 0;
        RefBase curRef = loadingList[0];
        LoadTable(curRef);
        // The bound is Count-1 because the first table is started before the loop. Whether the
        // last table has finished loading is not checked here.
        while (curCount < loadingList.Count-1)
        {
            if (curRef.IsLoaded)
            {
                curCount += 1;
                curRef = loadingList[curCount];
                LoadTable(curRef);
            }
        }
        loadingList.Clear();
        // loadingList is null from here on, so calling StartLoad without Init would fail at
        // loadingList[0].
        loadingList = null;
        BaseMgrSingleton<MgrInputController>.Instance.mgrMain.StopCoroutineGame(StartLoadTable());
        yield return null;
    }
    /// <summary>
    /// 加载表
    /// </summary>
    /// <param name="_curRef"></param>
    public void LoadTable(RefBase _curRef)
    {
        _curRef.Init();
    }
}
