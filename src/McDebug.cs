/*
 * Draws a column of debug buttons near the right screen edge and shares one static isShow switch
 * with McDebugCheat. When this column is hidden, OnGUI hands drawing to McDebugCheat.OnGuiUpdate.
 * Update keeps a running frame-rate average in one-second windows. Two buttons send a mail add
 * request with a reward string built here. dealCoroutine reads a text file from persistent storage
 * into ResPath.
 */
using UnityEngine;
using System.Collections;
using IO.Operations;

/// <summary>
/// 调试系统
/// </summary>
public class McDebug : MonoBehaviour
{
    /// <summary>
    /// Layout shared with McDebugCheat. Row n of either panel sits at yOffset + n*height.
    /// </summary>
    public static float width = 80;
    public static float height = 30;
    public static float yOffset = 80;
    public static float yInterval = 20; 
    /// <summary>
    /// 是否显示
    /// </summary>
    public static bool isShow = false;
    public static float xOffset;
    /// <summary>
    /// timeLeft counts down from this window length, while accum sums per-frame rates and frames
    /// counts them.
    /// </summary>
    private float updateInterval = 1.0F;
    private int frames = 0;
    private float accum;
    private float timeLeft;
    private string fps;
    private string connectIp = string.Empty;
    private McDebugCheat debugCheat;

    /// <summary>
    /// Filled by dealCoroutine from DebugConfig.txt. It keeps its previous value when the file is
    /// missing, unreadable or empty.
    /// </summary>
    public static string ResPath = string.Empty;


    void Start()
    {
        // yOffset doubles as the distance from the right edge. On a 1920-wide screen xOffset is
        // 1840, so the 80-wide buttons reach the edge.
        xOffset = Screen.width - yOffset;
		isShow = true;
        // McDebugCheat draws only when this class calls OnGuiUpdate from its own OnGUI.
        debugCheat = gameObject.AddComponent<McDebugCheat>();
    }

    void Update()
    {
        // At timeScale 0.5 and 60 frames per second, each frame adds 30 to accum.
        timeLeft -= Time.deltaTime;
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeLeft <= 0.0f)
        {
            // For example, 60 frames summing to 3600 give "60.00". Because timeLeft starts at 0,
            // the first frame already produces a one-frame value.
            fps = (accum / frames).ToString("f2");
            timeLeft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }

        //刷新战斗
        if (StartRefreshCombat)
        {
           
        }
    }
    public static bool StartRefreshCombat = false;
    void OnGUI()
    {
        if (isShow)
        {
            // openDebug hides this column and sets the cheat flag, so the next OnGUI pass takes
            // the else branch. Row 1 is left free for the cheat panel's text field.
            if (GUI.Button(new Rect(xOffset, yOffset, width, height), "openDebug"))
            {
                isShow = false;
                McDebugCheat.isShow = true;
            }
            if (GUI.Button(new Rect(xOffset, yOffset + 2 * height, width, height), "Cheat"))
            {
            }
            if (GUI.Button(new Rect(xOffset, yOffset + 3 * height, width, height), "Addhero"))
            {
                // Builds a mail whose reward string is pairs joined by ';' with ':' inside each
                // pair, the same format Addhskill builds below.
                JsonValue _jsonSend = new JsonValue();
                _jsonSend.Add("MailTitle", "gmtest1");
                _jsonSend.Add("MailContent", "i am gm");
                _jsonSend.Add("MailRewardString", "30001:20;30002:20;30003:20;30004:20;30005:20;30006:20;30007:20;30008:20;30009:20;30010:20");
                _jsonSend.Add("MailSenderName", "gm");
                _jsonSend.Add("MailSenderIcon", "Avatar_1");
                _jsonSend.Add("MailSendToId", "0");

                BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyMails, MySubOperationCode.AddItem, _jsonSend,true);
            }

            if (GUI.Button(new Rect(xOffset, yOffset + 4 * height, width, height), "Addhskill"))
            {

                JsonValue _jsonSend = new JsonValue();
                _jsonSend.Add("MailTitle", "gmtest1");
                _jsonSend.Add("MailContent", "i am gm");
                string _strAdd = string.Empty;
             
                // Appends skillId:skillExchangeCost; for every ready active skill. For example,
                // ids 5 and 7 with costs 100 and 200 give "5:100;7:200;".
                for (int i = 0; i < BaseRefDataSingleton<RefSkillList>.Instance.refList.Count; i++)
                {
                    if (BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillIsReady && BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillType == MySkillType.ACTIVE)
                    {
                        _strAdd += BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillId + ":" + BaseRefDataSingleton<RefSkillList>.Instance.refList[i].skillExchangeCost + ";";
                    }
                }
                // Removes the trailing ';' to give "5:100;7:200". With no matching skill the
                // reward string stays empty.
                _strAdd = _strAdd.TrimEnd(';');
                _jsonSend.Add("MailRewardString", _strAdd);
                _jsonSend.Add("MailSenderName", "gm");
                _jsonSend.Add("MailSenderIcon", "Avatar_1");
                _jsonSend.Add("MailSendToId", "0");

                BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyMails, MySubOperationCode.AddItem, _jsonSend,true);
            }
            if (GUI.Button(new Rect(xOffset, yOffset + 5 * height, width, height), "ResetGuid"))
            {
                
            }
        }
        else
        {
            // OnGuiUpdate draws nothing unless its own flag is set, so after CloseDebug clears
            // both flags nothing is drawn.
            debugCheat.OnGuiUpdate();
        }
    }

    /// <summary>
    /// Logs each returned string separately, with a "Success" prefix and no separator.
    /// </summary>
    public void Success(string[] datas)
    {
        foreach (string item in datas)
        {
            DebugGame.Log("Success" + item, DebugColor.Null);
        }
    }

    public void Error(string errorMessage)
    {
        DebugGame.Log("Error" + errorMessage,DebugColor.Null);
    }

    string GetWriteToTxtPath()
    {
        string strPath = Application.persistentDataPath + "/DebugConfig.txt";
        return strPath;
    }


    /// <summary>
    /// Must be started as a coroutine. It overwrites ResPath only when the read succeeds with
    /// non-empty text.
    /// </summary>
    public IEnumerator dealCoroutine()
    {
        string realURL = "file://" + GetWriteToTxtPath();

        WWW _m_wDownloadingObj = new WWW(realURL);
        if (_m_wDownloadingObj == null)
        {
            yield break;
        }
        // Yields one frame per check until the read completes.
        while (!_m_wDownloadingObj.isDone)
            yield return 0;
        if (!string.IsNullOrEmpty(_m_wDownloadingObj.error))
        {
            Debug.Log(_m_wDownloadingObj.error);
        }
        else
        {
            Debug.Log(_m_wDownloadingObj.text);
            if (!_m_wDownloadingObj.text.Equals(string.Empty))
            {
                ResPath = _m_wDownloadingObj.text;
            }
        }
    }

}
