/*
 * Static helpers shared across the UI. They place item prefabs under a parent and set text,
 * clicks, active state and sprites with null guards. They also look up rank names and icons,
 * convert Unix seconds and build countdown strings, and show localized hint popups. GetDateTime
 * adds a count of epoch seconds to 1970-01-01 converted to local time, so it shows a local
 * wall-clock value; the day count and the countdown read the seconds as UTC+8 wall time, where the
 * server's days turn. GetNextDayCountTime also restarts the daily-task manager just after midnight.
 */
using IO.Operations;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CommonFunction
{
	/// <summary>
	/// 获得子物体实例化
	/// </summary>
	/// <param name="_parents"></param>
	/// <param name="_itemPrefabs"></param>
	/// <returns></returns>
	public static GameObject GetItemWnd(GameObject _parents,GameObject _itemPrefabs)
	{
		if (_parents == null || _itemPrefabs == null)
		{
			DebugGame.LogError((_parents != null ? _parents.name : "null") + "  Or    " + (_itemPrefabs != null ? _itemPrefabs.name : "null") + "     connot find");
			return null;
		}

		GameObject curItemWnd = GameObject.Instantiate(_itemPrefabs);

		// SetParent keeps the world position by default, so the local scale is reset to one and
		// the local z to zero afterwards. This keeps the item at unit size on the parent's plane.
		curItemWnd.transform.SetParent(_parents.transform);
		curItemWnd.transform.localScale = Vector3.one;
		Vector3 vec3 = curItemWnd.transform.localPosition;
		vec3.z = 0;
		curItemWnd.transform.localPosition = vec3;
		return curItemWnd;
	}
	/// <summary>
	/// 恢复子物体实例化
	/// </summary>
	/// <param name="_parents"></param>
	/// <param name="_itemPrefabs"></param>
	/// <returns></returns>
	public static GameObject ResetItemWnd(GameObject _parents, GameObject _itemPrefabs)
	{
		if (_parents == null || _itemPrefabs == null)
		{
			DebugGame.LogError((_parents != null ? _parents.name : "null") + "  Or    " + (_itemPrefabs != null ? _itemPrefabs.name : "null") + "     connot find");
			return null;
		}
		// The object itself is moved, not copied. Detaching first forces a real re-parent even
		// when it already sits under _parents, which makes it that parent's last child.
		_itemPrefabs.transform.SetParent(null);
		_itemPrefabs.transform.SetParent(_parents.transform);
		_itemPrefabs.transform.localScale = Vector3.one;
		Vector3 vec3 = _itemPrefabs.transform.localPosition;
		vec3.z = 0;
		_itemPrefabs.transform.localPosition = vec3;
		return _itemPrefabs;
	}
	/// <summary>
	/// 设置文本内容
	/// </summary>
	/// <param name="_taget"></param>
	/// <param name="_content"></param>
	public static void SetText(Text _taget, string _content)
	{
		if (_taget != null)
		{
			_taget.text = _content;
		}
	}
	/// <summary>
	/// 给按钮控件赋值 然后点击回调
	/// </summary>
	/// <param name="_obj"></param>
	/// <param name="_callback"></param>
	public static void SetButtonClick(GameObject _obj, EventTriggerListener.VoidDelegate _callback)
	{
		if (_obj != null)
		{
			// Assignment replaces any earlier onClick callback instead of adding to it.
			EventTriggerListener.Get(_obj).onClick = _callback;
		}
	}
	/// <summary>
	/// 设置物体的不激活状态
	/// </summary>
	/// <param name="_obj"></param>
	/// <param name="_active"></param>
	public static void SetObjActive(GameObject _obj, bool _active = true)
	{
		if (_obj != null)
		{
			_obj.SetActive(_active);
		}
	}
	/// <summary>
	/// 设置图标 用于所有需要设置图标文件
	/// </summary>
	/// <param name="_image"></param>
	/// <param name="_imageName"></param>
	public static void SetIcon(Image _image, string _imageName)
	{
		if (_image != null)
		{
			// An empty name gives a null sprite, which clears the image.
			_image.sprite = loadSprite(_imageName);
		}
		else
		{
			DebugGame.LogWarning("  mono 上没拉控件 无法赋值 " + _imageName);
		}
	}
    /// <summary>
    /// 获得时间戳
    /// </summary>
    /// <param name="d"></param>
    /// <returns></returns>
	public static long GetTime(DateTime d)
	{
		// The time is converted to UTC before the epoch is subtracted, and the fraction is cut
		// off. For example, 1970-01-01 00:01:30.7 UTC gives 90.
		return (long)(d.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
	}   

    /// <summary>
    /// 传入一个刚好是东八区的某个时间戳 
    /// 把它转为东八区的时间字符串 yyyy/MM/dd HH:mm:ss
    /// </summary>
    /// <param name="_time">时间戳</param>
    /// <param name="isSeconds">默认秒 如果是毫秒需要改为false</param>
    /// <returns></returns>
	public static string GetDateTime(long _time,bool isSeconds=true)//东八区
	{
		// The epoch has no kind, so ToLocalTime treats it as UTC and shifts it to local time.
		// Adding _time therefore yields local wall time: under UTC+8, 0 gives "1970/01/01
		// 08:00:00". With isSeconds false, 1500 adds 1.5 seconds.
		DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		DateTime newDate;
		if(isSeconds)
		{
			newDate = dt.AddSeconds(_time);
		}
		else
		{
			newDate = dt.AddMilliseconds(_time);
		}
		return newDate.ToString("yyyy/MM/dd HH:mm:ss");
	}

	/// <summary>
	/// 加载 SpritePack 中的图片资源
	/// </summary>
	/// <param name="spriteName"></param>
	/// <returns></returns>
	public static Sprite loadSprite(string spriteName)
	{
		// An empty name skips the MgrSprite lookup and returns null.
		if (spriteName.Equals(string.Empty))
		{
			return null;
		}
		return BaseMgrSingleton<MgrSprite>.Instance.GetSprite(spriteName);                   
	}

    /// <summary>
    /// 获取当前排名
    /// </summary>
    /// <param name="_rank"></param>
    /// <returns></returns>
	public static string GetRankShowDes(int _rank)
	{
		// When the rank table has no row for _rank, the caller gets an empty string.
		RefRank curRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(_rank);
		if (curRank == null)
		{
			DebugGame.LogError("RefRankList表格没有这个排行数据   " + _rank);
			return string.Empty;
		}
		return curRank.rankName;
	}

    /// <summary>
    /// 获取头像
    /// </summary>
    /// <param name="_rank"></param>
    /// <returns></returns>
	public static string GetRankIconName(int _rank)
	{
		RefRank curRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(_rank);
		if (curRank == null)
		{
			DebugGame.LogError("RefRankList表格没有这个排行数据   " + _rank);
			return string.Empty;
		}
		return curRank.rankIconName;
	}

    /// <summary>
    /// 获取两个时间的天数   按年月日区分
    /// </summary>
    /// <param name="_nowTime"></param>
    /// <param name="_LastTime"></param>
    /// <returns></returns>        
	public static int GetDayBetweenTwoTime(int _nowTime,int _LastTime)
	{
		// Both timestamps become UTC+8 dates, as the server counts its days, whatever the device's
		// time zone.
		DateTime dt = new DateTime(1970, 1, 1).AddHours(8);
		DateTime target = dt.AddSeconds(_nowTime);
		DateTime LastTarget = dt.AddSeconds(_LastTime);
		// Any change of year returns 1, whatever the real gap. Within one year the result is the
		// day-of-year difference: day 10 against day 8 gives 2, and it is negative when _LastTime
		// is the later one.
		if (target.Year != LastTarget.Year)
		{
			return 1;
		}
		return target.DayOfYear - LastTarget.DayOfYear;
	}

    /// <summary>
    /// 传入秒数 显示时分秒
    /// </summary>
    /// <param name="_seconds"></param>
    /// <returns></returns>
	public static string GetShowStrBetweenTwoTime(int _seconds)
	{                       
        // Duration makes a negative count positive. Seconds are dropped once there is an hour: 75
        // gives "1分钟15秒" and 3725 gives "1小时2分钟".
        TimeSpan span = new TimeSpan(0, 0, _seconds).Duration();        
        if ((int)span.TotalHours == 0 && span.Minutes == 0)
        {
            return span.Seconds + "秒";
        }
        if ((int)span.TotalHours == 0)
        {
            return span.Minutes + "分钟" + span.Seconds + "秒";
        }
        return (int)span.TotalHours + "小时" + span.Minutes + "分钟"; 
	}

    /// <summary>
    /// 倒计时显示数据
    /// </summary>
    /// <returns></returns>
    private static string dateDiff = null;
	public static string GetNextDayCountTime()
	{             
        

        // The server time is read as seconds and converted to UTC+8 wall time, where the server's
        // days turn, whatever the device's time zone.
        DateTime dt = new DateTime(1970, 1, 1).AddHours(8);
        DateTime target = dt.AddSeconds(BaseMgrSingleton<MgrLogin>.Instance.serverTime);

        int year = target.Year;
        int month = target.Month;
        int day = target.Day;

        // The midnight that began this UTC+8 day; nextMidnight is the next one.
        DateTime midnight = new DateTime(year, month, day, 0, 0, 0);
        DateTime nextMidnight = midnight.AddDays(1);

        TimeSpan nextMidnightSpan = new TimeSpan(nextMidnight.Ticks);
        TimeSpan nowSpan = new TimeSpan(target.Ticks);
        // The remaining time until that next midnight: at 21:30:00 it is 2 hours 30 minutes 0
        // seconds.
        TimeSpan timeLeft = nextMidnightSpan.Subtract(nowSpan).Duration();


        // With 23:59:55 left, five seconds have passed since midnight. Only a call made during
        // that second rebinds the task callback to the daily-quest window and re-runs
        // MgrTasks.Init.
        if (timeLeft.Hours == 23 && timeLeft.Minutes == 59 && timeLeft.Seconds == 55)
        {
            //跨0点自动刷新每日任务
            BaseMgrSingleton<MgrTasks>.Instance.TaskCallaback = BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.SetTasksInfo;
            BaseMgrSingleton<MgrTasks>.Instance.Init();
        }

        // The last countdown string is also kept in the static dateDiff.
        dateDiff = (int)timeLeft.TotalHours + "小时" + timeLeft.Minutes + "分钟" + timeLeft.Seconds + "秒";
        
        return dateDiff;
    }

    public static void ShowHit(string _key)
    {
        string info = BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage(_key);
        // The key is resolved through the language table, and the text it yields is shown in the
        // hint window.
        BaseWndSingleton<WndHint, WndHintMono>.Instance.OpenAndShow(info);
        
    }
}
