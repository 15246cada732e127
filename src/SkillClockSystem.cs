/*
 * Runs a skill cooldown display. NeedShowClock starts it with the duration shortened by a
 * reduction rate, and Update counts down each frame, refreshing a radial fill and a whole-second
 * label. When time runs out, the visuals are hidden and the stored callback is invoked.
 * DecreaseCDTime cuts the remaining time and ends the cooldown the same way, and ReSetClick ends
 * it at once, also firing the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SkillClockSystem : MonoBehaviour
{
    public GameObject fillImage_Bg;

    public Transform fillImage_T;

    public Text showNum_Text;

    Action endCDAction = null;

    public bool isCD { get; private set; }

    public float countDown { get; private set; }

    private float maxCDTime = 3600;

    void Awake()
    {
        isCD = false;
    }

    public void NeedShowClock(float cdTime, float cdReduceRate, System.Action onCDEnd)
    {
        DebugGame.Log("缩减CD冷却时间比例：" + cdReduceRate, DebugColor.Null);
        fillImage_T.gameObject.SetActive(true);
        fillImage_Bg.SetActive(true);
        endCDAction = onCDEnd;
        // Example: cdTime 10 and cdReduceRate 0.2 give 8 seconds; maxCDTime keeps this reduced
        // total as the fill denominator.
        maxCDTime = cdTime * (1 - cdReduceRate);
        countDown = cdTime * (1 - cdReduceRate);
        isCD = true;
    }

    void Update()
    {
        if (isCD)
        {
            countDown -= Time.deltaTime;
            if (countDown <= 0)
            {
                isCD = false;
                fillImage_T.gameObject.SetActive(false);
                fillImage_Bg.SetActive(false);
                showNum_Text.text = string.Empty;
                if (endCDAction != null)
                {
                    endCDAction.Invoke();
                }
            }
            else
            {
                fillImage_T.GetComponent<Image>().fillAmount = countDown / maxCDTime;
                // Rounds up for display: 2.3 seconds left shows 3, and 0.4 shows 1.
                showNum_Text.text = ((int)countDown + 1).ToString();
            }
        }
    }
    public void DecreaseCDTime(float dTime)
    {
        if (isCD)
        {
            // Skipped when idle; a cut past zero ends the cooldown during this call.
            countDown -= dTime;
            if (countDown <= 0)
            {
                isCD = false;
                fillImage_T.gameObject.SetActive(false);
                fillImage_Bg.SetActive(false);
                showNum_Text.text = string.Empty;
                if (endCDAction != null)
                {
                    endCDAction.Invoke();
                }
            }
            else
            {
                fillImage_T.GetComponent<Image>().fillAmount = countDown / maxCDTime;
                showNum_Text.text = ((int)countDown + 1).ToString();
            }
        }
    }

    /// <summary>
    /// Fires the last stored callback even when no cooldown is running.
    /// </summary>
    public void ReSetClick()
    {
        isCD = false;
        fillImage_T.gameObject.SetActive(false);
        fillImage_Bg.SetActive(false);
        showNum_Text.text = string.Empty;
        if (endCDAction != null)
        {
            endCDAction.Invoke();
        }
    }
}
