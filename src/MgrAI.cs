/*
 * Holds a list of BaseAI components, which the constructor creates empty.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Ai管理器
/// </summary>
public class MgrAI
{
    /// <summary>
    /// AI列表
    /// </summary>
    public List<BaseAI> aiList;
    public MgrAI()
    {
        aiList = new List<BaseAI>();

    }
    public void ADDAi(PlayerCtrl _playerCtrl)
    {
    }
}
