/*
 * Main window: ten button objects, a chat name and content text pair, and three red toggle
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndMainMono : BaseMono
{
    public GameObject Btn_Chat;

    public GameObject Btn_Mail;

    public GameObject Btn_Relation;

    public GameObject Btn_Setting;

    public GameObject Btn_BattleSignle;

    public GameObject Btn_BattleTeam;

    public GameObject Btn_battleRobot;

    public GameObject Btn_Event;

    public GameObject Btn_Rank;

    public GameObject Btn_Summon;

    public Text Txt_ChatName;

    public Text Txt_ChatContent;

    /// <summary>
    /// Each of these three objects shares a name suffix with a button above: Relation, Event and
    /// Mail.
    /// </summary>
    public GameObject Obj_RedTogRelation;
    public GameObject Obj_RedTogEvent;
    public GameObject Obj_RedTogMail;
}
