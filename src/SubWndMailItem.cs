/*
 * One row of the mail list. SetData shows the sender, title, time and read state, and it keeps the
 * MailInfo. Clicking the row opens WndMailDetail with that stored mail, so SetData must run before
 * the first click. WndMail creates these rows and reuses them.
 */
using UnityEngine;

public class SubWndMailItem : BaseSubWndItem<WndMailItemMono>
{
	private MailInfo mailInfo;

	public SubWndMailItem ()
	{
		
	}

	public override void Init (GameObject _baseWnd)
	{
		base.Init (_baseWnd);	
		// Listeners are cleared first, so a repeated Init leaves only one click handler.
		_baseWnd.GetComponent<UnityEngine.UI.Button> ().onClick.RemoveAllListeners ();
		_baseWnd.GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (() => {
			MgrMusic.Instance.SoundPlayShot(GMDll.enumSound.鼠标点击.GetHashCode(),1.0f);
			OpenDetailWnd (_baseWnd);
		});
	}

	public override void Show ()
	{
		base.Show ();
	}

	public override void Hide ()
	{
		base.Hide ();
	}

	public override void Discard ()
	{
		base.Discard ();
	}

	public void SetData(MailInfo _mailInfo){
		mailInfo = _mailInfo;
		CommonFunction.SetText (mono.Txt_Sender,_mailInfo.senderName);
		CommonFunction.SetText (mono.Txt_Title,_mailInfo.title);
		CommonFunction.SetText (mono.Txt_Time,CommonFunction.GetDateTime(_mailInfo.time,true));
		// The read and new markers take opposite values, so exactly one of them shows.
		CommonFunction.SetObjActive (mono.Obj_HadReadMail.gameObject,_mailInfo.hasRead);
		CommonFunction.SetObjActive (mono.Obj_NewMail.gameObject,!_mailInfo.hasRead);
	}

	private void OpenDetailWnd(GameObject obj){   
		BaseWndSingleton<WndMailDetail,WndMailDetailMono>.Instance.OnOpenDetailWnd (mailInfo);
	}
}
