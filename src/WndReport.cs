/*
 * Collects a player report from six checkboxes and a free-text field and sends it as one JSON
 * protocol message. OnOpen clears every input, so each report starts empty.
 */
using IO.Operations;
using UnityEngine;
using UnityEngine.UI;

public class WndReport : BaseWndSingleton<WndReport, WndReportMono>
{
    /// <summary>
	/// 构造函数
	/// </summary>
	public WndReport()
	{
	}


    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.Btn_Back, (go) =>
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.Btn_Report, OnReport);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Clears every toggle and the text field on each open, so a previous report's choices do
        // not carry over.
        for (int i = 0; i < mono.Tog_List.Count; i++)
        {
            mono.Tog_List[i].isOn = false;
        }
        mono.Ipt_Other.text = string.Empty;
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// 举报
    /// </summary>
    /// <param name="Obj"></param>
    private void OnReport(GameObject Obj)
    {
        bool select = false;
        // The report counts as filled in when at least one toggle is on or the text field is not
        // empty. Only when both are empty does it show the hint and stop.
        for (int i = 0; i < mono.Tog_List.Count; i++)
        {
            if (mono.Tog_List[i].isOn)
            {
                select = true;
            }
        }
        if (!select && mono.Ipt_Other.text.Equals(string.Empty))
        {
            CommonFunction.ShowHit(BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("PleaseWriteYourReports"));
            return;
        }
        JsonValue JsonData = new JsonValue();
        // The payload reads indices 0 to 5 directly, so Tog_List needs at least six toggles, or
        // this line or the next five throw.
        JsonData.Add("Tog1", mono.Tog_List[0].isOn);
        JsonData.Add("Tog2", mono.Tog_List[1].isOn);
        JsonData.Add("Tog3", mono.Tog_List[2].isOn);
        JsonData.Add("Tog4", mono.Tog_List[3].isOn);
        JsonData.Add("Tog5", mono.Tog_List[4].isOn);
        JsonData.Add("Tog6", mono.Tog_List[5].isOn);
        JsonData.Add("Suggest", mono.Ipt_Other.text);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyReports, MySubOperationCode.AddItem, JsonData, true);

        // The confirmation and close happen right after sending; no reply from the server is
        // awaited here.
        CommonFunction.ShowHit(BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("WeHadReceiveYourReports"));
        OnClose();
    }
}
