/*
 * A respawn panel that shows the killer's nickname and counts down _rebornTime seconds, then swaps
 * the waiting button for the reborn button. The buttons call the callbacks stored by
 * regDeathDelegate.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
public class DeathPanel : MonoBehaviour {
	private Action reborn_del;
	private Action quitRoom_del;

	public int _rebornTime = 0;
	public Text _beSkillName;
	public Text _txtRebornTime;
	public GameObject btnReborn;
	public GameObject btnInvited;

	public void regDeathDelegate(Action reborn,Action quitRoom){
		PlayPrivateData data = RoomDataGuiShow.instance.GetPlayerDataByPlayerId (PlayerCtrl.LocalPlayerInstance.ppData.wasKilledby_ID);
		if (data != null) {
			_beSkillName.text = data.NickName;
		} else {
			_beSkillName.text = string.Empty;
		}
		reborn_del=reborn;
		quitRoom_del=quitRoom;

		// The initial button state and the count are set only when a reborn callback is given, but
		// the countdown starts either way.
		if (reborn_del != null) {
			CommonFunction.SetObjActive (btnReborn, false);
			CommonFunction.SetObjActive (btnInvited, true);
			CommonFunction.SetText (_txtRebornTime, _rebornTime.ToString ());
		}

		StartCoroutine (RebornCountDown (_rebornTime));
	}

	/// <summary>
	/// With _time 5 this shows 4, 3, 2, 1, 0 at one-second steps and then swaps the buttons; a
	/// value of 0 or less swaps them at once.
	/// </summary>
	IEnumerator RebornCountDown(int _time){
		while (_time > 0) {
			yield return new WaitForSeconds (1.0f);
			_time -= 1;
			CommonFunction.SetText (_txtRebornTime, _time.ToString ());
		}

		//倒计时结束
		CommonFunction.SetObjActive (btnReborn, true);
		CommonFunction.SetObjActive (btnInvited, false);
	}

	public void ClickRebornButton(){
		if (reborn_del!=null) {
			reborn_del ();
		}
		this.gameObject.SetActive (false);
	}

	public void ClickQuitRoomButton(){
		if (quitRoom_del!=null) {
			quitRoom_del ();
		}
	}
}
