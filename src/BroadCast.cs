/*
 * Keeps a static registry that maps each BroadCastType to one handler. A sender can call whatever
 * is registered for a type without holding a reference to the receiver. Handlers are registered,
 * removed once their window is destroyed, and invoked by type with any arguments.
 */
using UnityEngine;
using System.Collections.Generic;

public class BroadCastItem
{
	public BroadCastType type;
	public DelegateMethod delegateMethod;

	public delegate void DelegateMethod(params object[] _obj);
}

public class MgrBroadCast
{

	public static Dictionary<BroadCastType, BroadCastItem> broadCastItemList = new Dictionary<BroadCastType, BroadCastItem>();

	/// <summary>
	/// 注册
	/// </summary>
	/// <param name="_type"></param>
	/// <param name="_delegateMethod"></param>
	public static void ReginBroadCast(BroadCastType _type,BroadCastItem.DelegateMethod _delegateMethod)
	{
		// Only the first handler for a type is kept. A later registration for the same type is
		// ignored until UnReginBroadCast removes the entry.
		if (!broadCastItemList.ContainsKey(_type))
		{
			BroadCastItem broadCastItem = new BroadCastItem();
			broadCastItem.type = _type;
			broadCastItem.delegateMethod = _delegateMethod;
			broadCastItemList.Add(_type, broadCastItem);
		}
	}

    /// <summary>
    /// 此方法用于Wnd销毁以后   
    /// </summary>
    /// <param name="_type"></param>
	public static void UnReginBroadCast(BroadCastType _type)
	{
		if (broadCastItemList.ContainsKey(_type))
        {
            broadCastItemList[_type] = null;
			broadCastItemList.Remove(_type);
		}
	}


    /// <summary>
    /// 发送广播
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_obj"></param>
	public static void SendBroadCast(BroadCastType _type, params object[] _obj)
	{
		if (broadCastItemList.ContainsKey(_type))
		{
			// The handler runs at once on the caller's thread; a send to a type with no handler
			// does nothing.
			broadCastItemList[_type].delegateMethod(_obj);
		}
	}
}
