/*
 * Fills one row of a player's match history from a FightRecordInfo. SubWndPlayerHistory creates
 * these rows, reuses them and feeds each one its record.
 */
using UnityEngine;

public class SubRankPointWnd : BaseSubWndItem<SubRankPointMono>
{
	public SubRankPointWnd ()
	{
		
	}

	public override void Init (GameObject _baseWnd)
	{
		base.Init (_baseWnd);
	}

	public override void Show ()
	{
		base.Show ();
	}

	public override void Hide ()
	{
		base.Hide ();
	}

	public void SetData(FightRecordInfo _info){
		CommonFunction.SetText (mono.Txt_Name,BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage(_info.FightType.ToString()));
		// Kills, deaths and assists are joined with slashes, so 3 kills, 1 death and 5 assists
		// show as "3/1/5".
		CommonFunction.SetText (mono.Txt_Increase, string.Format ("{0}/{1}/{2}", _info.KillCount, _info.DeathCount, _info.AssistCount));
		CommonFunction.SetText (mono.Txt_Number, _info.FightRanking.ToString ());
		CommonFunction.SetText (mono.Txt_Time, CommonFunction.GetDateTime(_info.FightTime,true));
	}

}
