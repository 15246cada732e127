/*
 * Holds Inspector references for the battle result window and for each player row shown in it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One result row: rank, player icon, four skill images, name, score, kill, death and assist texts,
/// an achievement icon, and the followBtn, selfText, niceBtn and reportBtn objects.
/// </summary>
public class WndBattleResultItemMono : BaseMono {
    public Image battleRank;
    public Image playerIcon;
    public Image playerSkill_1;
    public Image playerSkill_2;
    public Image playerSkill_3;
    public Image playerSkill_tf;
	public Text playerName;
	public Text battleScoreText;
	public Text battleKillNumText;
	public Text battleBeKillNumText;
	public Text battleAssistNumText;
	public Image achieveIcon;
    public GameObject followBtn;
    public GameObject selfText;
    public GameObject niceBtn;
    public GameObject reportBtn;
}


public class WndBattleResultMono : BaseMono
{
    public GameObject returnBtn;
    public GameObject itemGrid;

    public WndBattleResultItemMono itemPrefab;
    public WndBattleResultItemMono selfItem;

    public Text Txt_RewardCount;
    public Text Txt_OtherAddGold;

    
}
