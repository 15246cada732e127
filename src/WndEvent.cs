/*
 * Runs the event window, with toggles that switch between the eight-day sign-in panel and the
 * share panel. Each toggle's change is routed with its GameObject, and only a toggle turning on
 * acts: both panels hide, then the one matching the toggle's name shows. Opening selects the first
 * toggle and the eight-day panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndEvent : BaseWndSingleton<WndEvent, WndEventMono>
{

    public SubWndEvent8day event8Day;

    public SubWndEventShare eventShare;

    private Animator Anim;

    public WndEvent() { }

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.Btn_Back, (obj) => { OnClose(); });

        foreach (Toggle tog in mono.Tog_List)
        {
            // The foreach variable is fresh each iteration, so each listener passes its own
            // toggle.
            tog.onValueChanged.AddListener((bool isOn) =>
            {
                OnValueChanged(isOn, tog.gameObject);
            });
        }

        event8Day = new SubWndEvent8day();
        event8Day.Init(mono.EightDayMono.gameObject);

        eventShare = new SubWndEventShare();
        eventShare.Init(mono.ShareMono.gameObject);

        Anim = this.mono.gameObject.GetComponent<Animator>();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        mono.Tog_List[0].isOn = true;
        // If toggle 0 is already on, setting isOn raises no change event, and this direct Show
        // still displays the panel.
        event8Day.Show();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public void PlayAnim()
    {
        // Uses the Animator fetched in OnInit, so OnInit must have run.
        Anim.Play("Open");
    }

    private void OnValueChanged(bool _isOn, GameObject _obj)
    {
        if (_isOn)
        {
            event8Day.Hide();
            eventShare.Hide();

            // A toggle whose name matches neither case leaves both panels hidden.
            switch (_obj.name)
            {
                case "Tab_8day":
                    event8Day.Show();
                    break;

                case "Tab_Share":
                    eventShare.Show();
                    break;
            }

        }
    }
}
