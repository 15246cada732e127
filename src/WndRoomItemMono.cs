/*
 * One room slot: empty icon and text objects, a player object, five images and a name text.
 * RoomItemInfo refers to it.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndRoomItemMono : BaseMono
{

    public GameObject emptyIcon;
    public GameObject emptyTxt;
    public GameObject playerItem;

    public Image playerIcon;
    public Image playerSkill_1;
    public Image playerSkill_2;
    public Image playerSkill_3;
    public Image playerSkill_tf;

    public Text playerName;
}
