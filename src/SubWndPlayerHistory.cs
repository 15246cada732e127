/*
 * Shows a player's match totals and one row per match. SetInfoAndShow adds up a list of
 * FightRecordInfo into the summary fields and writes them through SetHistoryInfo. SetMatchInfo
 * then fills a reusable set of SubRankPointWnd rows, one row per record. Init must run first,
 * because it creates the row list and connects the toggles to a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SubWndPlayerHistory : BaseSubWndItem<SubPlayerHistoryMono>
{
	private int allCount;
	private int allTime;
	private int allKill;
	private int allDeath;
	private int historyMaxScore;
	private int topCount;
	private List<SubRankPointWnd> subRankPointList;
	public SubWndPlayerHistory ()
	{
		
	}

	public override void Init (GameObject _baseWnd)
	{
		base.Init (_baseWnd);
		subRankPointList = new List<SubRankPointWnd> ();
		foreach (Toggle tog in mono.Tog_List) {
			tog.onValueChanged.AddListener (delegate(bool isOn) {
				OnValueChanged (isOn, tog.gameObject);
			});
		}
	}

	public override void Show ()
	{
		base.Show ();
	}

	public override void Hide ()
	{
		base.Hide ();
	}

	#region 设置信息
	public void SetInfoAndShow(List<FightRecordInfo> list){
		Show ();
		// The totals are reset on each call, so a second list does not add onto the first one.
		allTime = 0;
		allKill = 0;
		allDeath = 0;
		historyMaxScore = 0;
		topCount = 0;
		allCount = list.Count;
		for (int i = 0; i < list.Count; i++) {
			// Each record adds a fixed 5 to the time total. For example, records with scores 120,
			// 80 and 150 and rankings 1, 3 and 1 give an allTime of 15, a historyMaxScore of 150
			// and a topCount of 2.
			allTime += 5;
			allKill += list [i].KillCount;
			allDeath += list [i].DeathCount;
			historyMaxScore = list [i].FightScore > historyMaxScore ? list [i].FightScore : historyMaxScore;
			if (list [i].FightRanking == 1) {
				topCount++;
			}
		}
		SetHistoryInfo ();
		SetMatchInfo (list);
	}

	private void SetHistoryInfo(){
		CommonFunction.SetText (mono.historyMono.Txt_AllCount, allCount.ToString ());
		CommonFunction.SetText (mono.historyMono.Txt_AllTime, allTime.ToString ());
		CommonFunction.SetText (mono.historyMono.Txt_AllKill, allKill.ToString ());
		CommonFunction.SetText (mono.historyMono.Txt_AllDeath, allDeath.ToString ());
		CommonFunction.SetText (mono.historyMono.Txt_HistoryMaxScore, historyMaxScore.ToString ());
		CommonFunction.SetText (mono.historyMono.Txt_TopCount, topCount.ToString ());
	}

	private void SetMatchInfo(List<FightRecordInfo> list){
		int count = list.Count;
		int itemCount = subRankPointList.Count;
		for(int i = 0 ;i < count;i++){
			// Rows are reused by index. A new row is cloned from obj_Prefabs only when the list is
			// longer than the existing rows. Extra rows are hidden, not destroyed, in the loop
			// below.
			if (i > itemCount - 1) {
				GameObject go = CommonFunction.GetItemWnd (mono.matchMono.Grid_Parents.gameObject, mono.matchMono.obj_Prefabs.gameObject);
				SubRankPointWnd item = new SubRankPointWnd ();
				item.Init (go);
				item.SetData (list [i]);
				item.Show ();
				subRankPointList.Add (item);
			} else {
				subRankPointList [i].Show ();
				subRankPointList[i].SetData(list[i]);
			}
		}
		for (int i = count; i < itemCount; i++) {
			subRankPointList [i].Hide ();
		}
	}

	private void SetHistoryInfo(List<FightRecordInfo> list){
	}
	#endregion

	#region private
	private void OnValueChanged(bool _isOn,GameObject _obj){
		// The sound plays only when isOn is true, so a toggle being switched off stays silent.
		if (_isOn) {
			MgrMusic.Instance.SoundPlayShot(GMDll.enumSound.鼠标点击.GetHashCode(),1.0f);
		}
	}
	#endregion
}
