/*
 * Declares the contract every game window follows. OnInit binds the window to its root object in
 * wnd, and subclasses supply the normal and "Mid" open and close calls that show and hide it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 手动控制 UI 继承游戏界面
/// </summary>
public abstract class BaseWnd
{
	/// <summary>
	/// Root object of the window; it stays null until OnInit assigns it.
	/// </summary>
	public GameObject wnd;

	/// <summary>
	/// 初始化函数
	/// </summary>
    public abstract void OnInit(GameObject _wnd);

	/// <summary>
	/// 游戏界面调用函数
	/// </summary>
    public abstract void OnOpen();

	/// <summary>
	/// 游戏界面关闭调用函数
	/// </summary>
    public abstract void OnClose();

    /// <summary>
    /// 打开性质不同的的游戏界面的调用函数
    /// </summary>
    public abstract void OnMidOpen();

    /// <summary>
    /// 关闭性质不同的游戏界面的调用函数
    /// </summary>
    public abstract void OnMidClose();

}
