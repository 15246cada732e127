/*
 * Holds the UI Text references that a player rank row fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndPlayerRankMono : BaseMono
{
    public Text playerRankTxt;//玩家排序
    public Text playerNameTxt;//玩家昵称
    public Text playerExpTxt;//玩家经验（currency）
}
