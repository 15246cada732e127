/*
 * The mail list window. OnInit hides the row template and connects the return and delete-all
 * buttons. Each OnOpen rebuilds the rows from MgrMail's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class WndMail : BaseWndSingleton<WndMail, WndMailMono>
{
	private List<SubWndMailItem> list ;
	private Animator Anim;

	public WndMail ()
	{
		
	}

	public override void OnInit (GameObject _wnd)
	{
		base.OnInit (_wnd);
		list = new List<SubWndMailItem> ();
		CommonFunction.SetObjActive (mono.Obj_MailItem.gameObject, false);
		CommonFunction.SetButtonClick (mono.Btn_Return,delegate(GameObject go) {
			OnClose ();	
		});
		CommonFunction.SetButtonClick (mono.Btn_DelectAll,delegate(GameObject go) {
			BaseMgrSingleton<MgrMail>.Instance.SendDeleteAll ();
		});
		// Anim is set only here, so PlayAnim works only after OnInit has run.
		Anim = mono.gameObject.GetComponent<Animator> ();
	}

	public override void OnOpen ()
	{
		base.OnOpen ();
		RefreshInfo ();
	}

	public override void OnClose ()
	{
		base.OnClose ();
	}

	public void PlayAnim(){
		Anim.Play ("Open");
	}

	public void RefreshInfo(){
		int len = BaseMgrSingleton<MgrMail>.Instance.list.Count;
		int listCount = list.Count;
		for (int i = 0; i < len; i++) {
			// New rows are cloned from Obj_MailItem under Grid_Parent only when there are more
			// mails than existing rows. For example, 5 existing rows and 3 mails reuse rows 0 to 2
			// and hide rows 3 and 4.
			if (i > listCount - 1) {
				GameObject go = CommonFunction.GetItemWnd (mono.Grid_Parent.gameObject, mono.Obj_MailItem.gameObject);
				SubWndMailItem item = new SubWndMailItem ();
				item.Init (go);
				item.SetData (BaseMgrSingleton<MgrMail>.Instance.list[i]);
				item.Show ();
				list.Add (item);
			} else {
				list [i].Show ();
				list [i].SetData (BaseMgrSingleton<MgrMail>.Instance.list[i]);
			}
		}
		for (int i = len; i < listCount; i++) {
			list [i].Hide ();
		}
	}
}
