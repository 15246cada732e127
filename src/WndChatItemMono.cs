/*
 * One chat entry: content, name and rank texts, an icon and two objects. WndRoomMono uses this
 * type for chatPrefab.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WndChatItemMono : BaseMono
{
    public Text Tex_Content;
    public Text Tex_Name;
    public Text Tex_Rank;
    public Image Img_Icon;
    public GameObject Obj_Man;
    public GameObject Obj_Women;
}
