/*
 * Invite manager singleton whose Init has an empty body.
 */
using UnityEngine;
using IO.Operations;

/// <summary>
/// 邀请管理器
/// </summary>
public class MgrInvite : BaseMgrSingleton<MgrInvite>
{
    public void Init()
    {

    }

}
