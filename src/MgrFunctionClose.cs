/*
 * Asks the server for the on/off state of game features when Init is called, and handles the reply
 * in GetFunctionCloseList. That method rebuilds CloseList from id/status pairs and sets the task,
 * rank and summon flags for ids 1 to 3. For id 0 it compares the status with
 * MgrMain.instance.Version and shows the update window when they differ.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using IO.Operations;
using DG.Tweening;

/// <summary>
/// 功能开启
/// </summary>
public class MgrFunctionClose : BaseMgrSingleton<MgrFunctionClose>
{
    //任务是否开启
    public bool IsCloseTask;
    //排行榜是否开启
    public bool IsCloseRank;
    //召唤界面
    public bool IsCloseSummon;
    //是否为最新版本
    public bool IsVersionPass;
    //开启列表
    public Dictionary<int, int> CloseList = new Dictionary<int, int>();

    public void Init()
    {
        // Init only sends the request; CloseList and the flags stay unchanged until the reply
        // reaches GetFunctionCloseList.
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyFunctionClose, MySubOperationCode.GetList, new JsonValue());
    }

    /// <summary>
    /// 获取开启功能列表
    /// </summary>
    /// <param name="jsonData"></param>
    public void GetFunctionCloseList(JsonValue jsonData)
    {
        // The dictionary is cleared before refilling, but Add still throws ArgumentException if
        // one reply repeats an id. A flag whose id is missing from the reply keeps its previous
        // value.
        CloseList.Clear();
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue value = jsonData.Get(i);
            int _id = value.Get("FunctionCloseId").GetInt();
            int _status = value.Get("FunctionCloseStatus").GetInt();
            CloseList.Add(_id, _status);
            //任务是否开启
            if (_id == 1)
            {
                IsCloseTask = _status == 1;
            }
            //排行榜是否开启
            if (_id == 2)
            {
                IsCloseRank = _status == 1;
            }
            //召唤界面开启
            if (_id == 3)
            {
                IsCloseSummon = _status == 1;
            }
            //版本是否为最新
            if (_id == 0)
            {
				// Id 0 carries a version number in its status. For example, status 3 with Version
				// 3 hides Obj_UpdateWnd, while status 2 with Version 3 shows it.
				IsVersionPass = _status == MgrMain.instance.Version;
				MgrMain.instance.Obj_UpdateWnd.SetActive(!IsVersionPass);
            }
        }
    }
}
