/*
 * Gives each window type one shared instance, created lazily, and implements opening and closing
 * on the root object that OnInit sets. OnInit must run first: it stores the root, clears isOpen
 * and fetches the T2 component. That component's isALLWnd flag decides whether opening and closing
 * also add the window to the MgrUi list or remove it.
 */
using System;
using UnityEngine;

/// <summary>
/// 游戏界面单例基类
/// </summary>
public abstract class BaseWndSingleton<T1, T2> : BaseWnd where T2 : BaseMono
{
	private static T1 instance;
	public T2 mono;
	public bool isOpen;
	public bool isAddUiStack = true;

	protected BaseWndSingleton()
	{
	}

	public static T1 Instance
	{
		get
		{
			if (instance == null)
			{
				// Activator.CreateInstance needs T1 to have a public parameterless constructor.
				instance = Activator.CreateInstance<T1>();
			}
			return instance;
		}
	}

	public bool IsShow
	{
		get
		{
			return wnd.activeSelf;
		}
	}

	public override void OnOpen()
	{
		if (wnd != null)
		{
			// An already open window is not reactivated or registered again with MgrUi, so
			// repeated OnOpen calls add it only once. OnMidOpen has no such check.
			if (!isOpen)
			{
				wnd.gameObject.SetActive(true);
				if (mono.isALLWnd)
				{
					BaseMgrSingleton<MgrUi>.Instance.AddBaseWnd(this);
				}
			}
			isOpen = true;
		}
		else
		{
			Debug.LogWarning("未初始化" + instance.GetType());
		}
	}

	public override void OnMidOpen()
	{
		if (wnd != null)
		{
			wnd.gameObject.SetActive(true);
			isOpen = true;
			if (mono.isALLWnd)
			{
				BaseMgrSingleton<MgrUi>.Instance.AddBaseWnd(this);
			}
		}
		else
		{
			Debug.LogWarning("未初始化" + instance.GetType());
		}
	}

	public override void OnClose()
	{
		if (wnd != null)
		{
			wnd.gameObject.SetActive(false);
			isOpen = false;
			if (mono.isALLWnd)
			{
				BaseMgrSingleton<MgrUi>.Instance.DeleteBaseWnd(this);
			}
		}
	}

	public override void OnMidClose()
	{
		if (wnd != null)
		{
			wnd.gameObject.SetActive(false);
			isOpen = false;
			if (mono.isALLWnd)
			{
				BaseMgrSingleton<MgrUi>.Instance.DeleteBaseWnd(this);
			}
		}
	}

	public override void OnInit(GameObject _wnd)
	{
		wnd = _wnd;
		isOpen = false;
		// The open and close methods read mono.isALLWnd, so the root object is expected to carry a
		// T2 component.
		mono = wnd.gameObject.GetComponent<T2>();
		if (mono == null)
		{
			DebugGame.LogError(wnd.name + "cannot find MonoScript");
		}
	}
}
