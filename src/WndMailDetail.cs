/*
 * Shows one mail's title, sender, content and rewards, and sends read and delete requests for that
 * mail. SubWndMailItem calls OnOpenDetailWnd, which opens the window and stores the mail that
 * OnRead and OnDelete act on. While the window is open, a UIRefreshMailDetailInfo broadcast closes
 * it, and OnClose removes that listener.
 */
using UnityEngine;
using System.Collections.Generic;

public class WndMailDetail : BaseWndSingleton<WndMailDetail , WndMailDetailMono>
{
	private MailInfo mailInfo;
	private List<SubWndMailDetailItem> list;

	public WndMailDetail()
	{
		
	}

	public override void OnInit (GameObject _wnd)
	{
		base.OnInit (_wnd);
		list = new List<SubWndMailDetailItem> ();
		CommonFunction.SetObjActive (mono.Obj_Prefab.gameObject,false);
		CommonFunction.SetButtonClick (mono.Btn_Return, delegate(GameObject obj) {
			OnClose ();	
		});
		CommonFunction.SetButtonClick (mono.Btn_Read, delegate(GameObject obj) {
			OnRead();
		});
		CommonFunction.SetButtonClick (mono.Btn_Delete, delegate(GameObject obj) {
			OnDelete();
		});
	}

	public override void OnOpen ()
	{
		base.OnOpen ();
		MgrBroadCast.ReginBroadCast (BroadCastType.UIRefreshMailDetailInfo, delegate(object[] _obj) {
			OnClose ();
		});
	}

	public override void OnClose ()
	{
		base.OnClose ();
		MgrBroadCast.UnReginBroadCast (BroadCastType.UIRefreshMailDetailInfo);
	}

	public void OnOpenDetailWnd(MailInfo _info){
		OnOpen ();
		mailInfo = _info;
		CommonFunction.SetText (mono.Txt_Title, _info.title);
		CommonFunction.SetText (mono.Txt_Sender, _info.senderName);
		CommonFunction.SetText (mono.Txt_Content, _info.content);
		// The read button shows only for unread mail.
		CommonFunction.SetObjActive (mono.Btn_Read, !_info.hasRead);
		int len = _info.rewardList.Count;
		int listCount = list.Count;
		// Reward rows follow the same reuse rule as the mail list: Obj_Prefab is cloned only past
		// the existing row count, and extra rows are hidden.
		for (int i = 0; i < len; i++) {
			if (i > listCount - 1) {
				GameObject go = CommonFunction.GetItemWnd (mono.Grid_Parents.gameObject, mono.Obj_Prefab.gameObject);
				SubWndMailDetailItem item = new SubWndMailDetailItem ();
				item.Init (go);
				item.SetData (_info.rewardList[i]);
				item.Show ();
				list.Add (item);
			} else {
				list [i].Show ();
				list [i].SetData (_info.rewardList[i]);
			}
		}
		for (int i = len; i < listCount; i++) {
			list [i].Hide ();
		}
	}

	private void OnRead(){
		// The read request carries both the stored mail's id and its reward.
		BaseMgrSingleton<MgrMail>.Instance.SendReadMail(mailInfo.id,mailInfo.reward);
	}

	private void OnDelete(){
		// Unread mail cannot be deleted; the hint keyed "MailRewardNotReceived" is shown instead.
		if (!mailInfo.hasRead) {
			CommonFunction.ShowHit ("MailRewardNotReceived");
			return;
		}	
		BaseMgrSingleton<MgrMail>.Instance.SendDeleteMail(mailInfo.id);
	}

}
