/*
 * Draws a cheat panel in McDebug's button column, but only while its isShow is true and McDebug
 * calls OnGuiUpdate from its OnGUI. The typed cheat text, an IP and port string, and a guide/CG
 * toggle are kept in PlayerPrefs. The two static properties cache their values in static fields,
 * so other code can read them without this component. Back and CloseDebug flip both panels' isShow
 * flags to switch between the panels or hide both.
 */
using UnityEngine;

/// <summary>
/// 作弊面板
/// </summary>
public class McDebugCheat : MonoBehaviour
{
    /// <summary>
    /// Works with McDebug.isShow. Back swaps the two flags, and CloseDebug clears both.
    /// </summary>
    public static bool isShow = false;
    string info = string.Empty;

    /// <summary>
    /// An empty value means not loaded, so every get reads PlayerPrefs again until a non-empty
    /// value is cached.
    /// </summary>
    private static string ipAndPort = string.Empty;

    /// <summary>
    /// Default used only while the PlayerPrefs key is absent.
    /// </summary>
    private static bool isOpenGuideAndCG = true;

    public static string IpAndPort
    {
        get
        {
            // A missing key yields an empty string, so in that case the cache stays empty.
            if (ipAndPort.Equals(string.Empty))
            {
                ipAndPort = PlayerPrefs.GetString("localSetIpPort");
                return ipAndPort;
            }
            else
            {
                return ipAndPort;
            }
        }
        set
        {
            // Writes only when the value differs from the stored one, because OnGuiUpdate assigns
            // the text field's result on every pass.
            if (!PlayerPrefs.GetString("localSetIpPort").Equals(value))
            {
                ipAndPort = value;
                PlayerPrefs.SetString("localSetIpPort", value);
            }
        }
    }

    public static bool IsOpenGuideAndCG
    {
        get
        {
            if (PlayerPrefs.HasKey("localSetIsOpenGuideAndCG"))
            {
                isOpenGuideAndCG = PlayerPrefs.GetInt("localSetIsOpenGuideAndCG") == 1;
            }
            return isOpenGuideAndCG;
        }
        set
        {
            // Stores only on change, since the toggle's result is assigned on every pass. The
            // first set always creates the key.
            if (PlayerPrefs.HasKey("localSetIsOpenGuideAndCG"))
            {
                bool isOpen = PlayerPrefs.GetInt("localSetIsOpenGuideAndCG") == 1;
                if (isOpen != value)
                {
                    if (value)
                    {
                        PlayerPrefs.SetInt("localSetIsOpenGuideAndCG", 1);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("localSetIsOpenGuideAndCG", 0);
                    }
                }
            }
            else
            {
                PlayerPrefs.SetInt("localSetIsOpenGuideAndCG", value ? 1 : 0);
            }

            isOpenGuideAndCG = value;
        }
    }



    void Awake()
    {
        // Restores the cheat text last saved by the Cheat button.
        info = PlayerPrefs.GetString("cheatSting");
    }

    public void OnGuiUpdate()
    {
        if (isShow)
        {
            if (GUI.Button(new Rect(McDebug.xOffset, McDebug.yOffset, McDebug.width, McDebug.height), "Back"))
            {
                isShow = false;
                McDebug.isShow = true;
            }

            // The field edits info on every pass, but only the Cheat button saves it under
            // cheatSting.
            info = GUI.TextField(new Rect(Screen.width - 150, McDebug.yOffset + McDebug.height, 200, McDebug.height), info);
            if (GUI.Button(new Rect(McDebug.xOffset, McDebug.yOffset + 2 * McDebug.height, McDebug.width, McDebug.height), "Cheat"))
            {
                PlayerPrefs.SetString("cheatSting", info);
            }
            // Clears both flags, so neither panel draws again until some code sets one of them.
            if (GUI.Button(new Rect(McDebug.xOffset, McDebug.yOffset + 3 * McDebug.height, McDebug.width, McDebug.height), "CloseDebug"))
            {
                McDebug.isShow = false;
                McDebugCheat.isShow = false;
            }
            // Text fields use rows 1, 4 and 6, between button rows 0, 2, 3 and 5.
            IpAndPort = GUI.TextField(new Rect(Screen.width - 150, McDebug.yOffset + 4 * McDebug.height, 200, McDebug.height), IpAndPort);
            if (GUI.Button(new Rect(McDebug.xOffset, McDebug.yOffset + 5 * McDebug.height, McDebug.width, McDebug.height), "SetIPAndPort"))
            {
                
            }
            IsOpenGuideAndCG = GUI.Toggle(new Rect(Screen.width - 150, McDebug.yOffset + 6 * McDebug.height, 200, McDebug.height), IsOpenGuideAndCG, "OpenGuideAndCG");
        }
    }
}
