/*
 * Wraps Unity console logging behind the static IsShowDebug switch, which starts off, so nothing
 * prints until it is set true. Colours and the Send/Receive headers are added as rich-text color
 * tags. The network helpers log the header followed by the raw data as one warning entry.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// 调试开关  debug.log 显示方法
/// </summary>
public class DebugGame
{
    //默认显示debug 打印开关是关闭的
    public static bool IsShowDebug = false;       
    private static StringBuilder str = null;
    public static void Log(object message, DebugColor dc = DebugColor.Null)
    {
        if (IsShowDebug)
        {
            if (dc == DebugColor.Null)
            {
                Debug.Log(message);
            }
            else
            {
                Debug.Log("<Color=" + dc.ToString() + ">" + message + "</Color>");
            }
        }
    }
    public static void LogWarning(object message, DebugColor dc = DebugColor.Null)
    {
        if (IsShowDebug)
        {
            if (dc == DebugColor.Null)
            {
                Debug.LogWarning(message);
            }
            else
            {
                Debug.LogWarning("<Color=" + dc.ToString() + ">" + message + "</Color>");
            }
        }
    }
    public static void LogError(object message)
    {
        if (IsShowDebug)
        {
            // This goes through Debug.Log, not Debug.LogError, so "errors" show as ordinary
            // red-tinted log lines and do not trigger error handling.
            Debug.Log("<Color=Red>" + message + "</Color>");
        }
    }
    /// <summary>
    /// 显示接受数据
    /// </summary>
    /// <param name="_action"></param>
    /// <param name="_subAction"></param>
    /// <param name="datas"></param>
    public static void ShowReceiveLog(string _action,string _subAction,string datas)
    {
        if (IsShowDebug)
        {                
                      // A new builder is made on every call; the static field only keeps the most
                      // recent one.
                      str= new StringBuilder();
            str.AppendFormat("<color=yellow> Receive :" + _action + " _ " + _subAction + " </color>");
            str.Append(datas);
            Debug.LogWarning(str);
        }
    }
    /// <summary>
    /// 显示发送数据
    /// </summary>
    /// <param name="_action"></param>
    /// <param name="_subAction"></param>
    /// <param name="datas"></param>
    public static void ShowSendLog(string _action, string _subAction, string datas)
    {
        if (IsShowDebug)
        {
              str = new StringBuilder(); 
            str.AppendFormat("<color=red> Send : " + _action + " _ " + _subAction + " </color> ");
            str.Append(datas); 
            Debug.LogWarning(str);
        }
    }

   
}
