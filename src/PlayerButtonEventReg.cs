/*
 * Builds and wires the player's on-screen controls. The movement joystick's callbacks go straight
 * to a PlayerCtrl. Each skill id from a list spawns a button prefab, chosen by the skill's
 * configured button type, at a fixed slot, and a new SkillEventComponent added to the player's
 * object handles that button's touches. A cancel area sends its pointer enter and exit state to
 * every skill handler through one multicast delegate. The passive-skill part offers random passive
 * choices, applies the one clicked to the PlayerCtrl, and fills a panel of learned passives with
 * icons and descriptions.
 */
using System;
using System.Collections.Generic;
using IO.Operations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerButtonEventReg : MonoBehaviour
{
    /// <summary>
    /// Static access point, assigned in Awake; if several of these components exist, the one that
    /// awoke last wins.
    /// </summary>
    public static PlayerButtonEventReg instance;
    public NORRIVIK_JoyStick playerMoveJS;                    //玩家跑步控制的摇杆

    public Action _joyStickMoveStart;
    public Action _joyStickMoveEnd;
    public Action<Vector2> _joyStickControlMove;

    //技能预制件
    [Tooltip("单击触发技能预制件")]
    public GameObject ClickSkillButtonPrefab;                 //点击触发的技能预制件
    [Tooltip("方向射击技能预制件")]
    public GameObject DirectionAimSkillJsPrefab;              //方向射击技能预制件
    [Tooltip("圆形范围技能预制件")]
    public GameObject CircleAimSkillJsPrefab;                 //圆形范围技能预制件
    [Tooltip("边走边放型技能预制件")]
    public GameObject WalkingAimSkillJsPrefab;                //边走边放型技能预制件

    /// <summary>
    /// Slot positions, indexed by skillIndex in InitSkillButton. The index advances for every id
    /// whose RefSkillInfo is found, including unknown button types. For ids [a, b, c] where b has
    /// no info, a takes slot 0 and c takes slot 1. The array must hold at least that many entries.
    /// </summary>
    public Transform[] allSkillPos_T;


    /// <summary>
    /// Static, so it is shared by every instance; set by Init and read by InitSkillButton and
    /// SlienceAllSkill.
    /// </summary>
    public static PlayerCtrl myPlayerCtrl;

    //取消技能的按钮
    public Transform skillCancel_T;
    [HideInInspector]
    public List<SkillJsComponent> allSkillButtonJoystick = new List<SkillJsComponent>();
    [HideInInspector]
    public bool inSkillCancel;                          //是否处于技能取消状态

    /// <summary>
    /// Multicast delegate; InitSkillButton appends each handler's SetInCancel, so one enter or exit
    /// of the cancel area reaches every skill.
    /// </summary>
    private Action<bool> setSkillCancel;

    // 被动技能
    public GameObject _randomPassiveObj;                                                  //登场随机被动技能的总体Obj
    public GameObject UI_randomPassiveObj;                                                //整体Obj
    public GameObject Obj_MyPassiveSkillInfo;                                             //玩家技能详情Obj
    public GameObject Btn_OpenPassiveSkillInfo;                                           //打开玩家技能Btn
    public GameObject Btn_ClosePassiveSkillInfo;                                          //关闭玩家技能Btn
    /// <summary>
    /// Zero until UpdateMyPassiveSkillList runs; the open button does nothing while it is zero.
    /// </summary>
    private int _mySkillCount;                                                            //玩家已学习被动技能个数
    /// <summary>
    /// Parallel to _myPassiveSkillInfoList and indexed by position in the learned-skill id list, so
    /// both need at least as many slots as learned passives.
    /// </summary>
    public List<SkillPassiveCompoent> _myPassiveSkillList = new List<SkillPassiveCompoent>();           //玩家已学习被动技能
    public List<PassiveSkillInfoMono> _myPassiveSkillInfoList = new List<PassiveSkillInfoMono>();       //玩家已学习被动技能
    /// <summary>
    /// The number of offers shown equals this list's count, not the number of skills requested.
    /// </summary>
    public List<SkillPassiveCompoent> _randomPassiveSkillList = new List<SkillPassiveCompoent>();   //随机被动技能

    private void Awake()
    {
        // Last awakened instance becomes the static reference.
        instance = this;
    }

    //把按键事件注册
    public void Init(PlayerCtrl playerCtrl, List<int> customSkillList = null)
    {
        DebugGame.Log("<Color=Cyan>初始化技能个数:" + customSkillList.Count+ "</Color>");

        // When both the listener's IsOpenGuid flag is set and the user's IsOpenGuid equals 1, the
        // random passive panel is hidden.
        if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
        {
            CommonFunction.SetObjActive(UI_randomPassiveObj, false);
        }

        // Must be set before InitSkillButton, which adds components to this player's GameObject.
        myPlayerCtrl = playerCtrl;


        // Plain assignment replaces any earlier callbacks, so calling Init again rebinds the
        // joystick to the new PlayerCtrl instead of stacking handlers.
        playerMoveJS.onMoveStart = myPlayerCtrl.JoyStickMoveStart;
        playerMoveJS.onTouchEnd = myPlayerCtrl.JoyStickMoveEnd;
        playerMoveJS.onMove = myPlayerCtrl.JoyStickControlMove;
        playerMoveJS.UseUnityAxis = true;
        

        InitSkillButton(customSkillList);

        //设置技能取消按钮
        EventTrigger.Entry enterEntry = new EventTrigger.Entry();
        enterEntry.eventID = EventTriggerType.PointerEnter;
        enterEntry.callback.AddListener(SkillCancelPointEnter);
        // Needs an EventTrigger on skillCancel_T. Entries are appended, so every call to Init adds
        // another enter and exit pair.
        skillCancel_T.GetComponent<EventTrigger>().triggers.Add(enterEntry);

        EventTrigger.Entry exitEntry = new EventTrigger.Entry();
        exitEntry.eventID = EventTriggerType.PointerExit;
        exitEntry.callback.AddListener(SkillCancelPointExit);
        skillCancel_T.GetComponent<EventTrigger>().triggers.Add(exitEntry);
        // The cancel area starts hidden.
        skillCancel_T.gameObject.SetActive(false);


        // 被动技能选择
        CommonFunction.SetButtonClick(Btn_OpenPassiveSkillInfo, (obj) =>
        {
            // Opening the learned-passive panel only works once at least one passive has been
            // recorded.
            if (_mySkillCount > 0)
            {
                CommonFunction.SetObjActive(Obj_MyPassiveSkillInfo, true);
                CommonFunction.SetObjActive(Btn_ClosePassiveSkillInfo, true);
            }
        }
        );
        // Closing hides both the panel and the close button, mirroring the open handler.
        CommonFunction.SetButtonClick(Btn_ClosePassiveSkillInfo, (obj) =>
        {
            CommonFunction.SetObjActive(Obj_MyPassiveSkillInfo, false);
            CommonFunction.SetObjActive(Btn_ClosePassiveSkillInfo, false);
        }
        );
    }

    /// <summary>
    /// 被动技能初始化
    /// </summary>
    public void InitPassiveSkill(PlayerCtrl _playerCtrl)
    {
        // Hides the offer panel, every learned-skill icon and every info row, whatever was shown
        // before.
        CommonFunction.SetObjActive(_randomPassiveObj, false);

        foreach (SkillPassiveCompoent skill in _myPassiveSkillList)
        {
            CommonFunction.SetObjActive(skill.skillImage.gameObject, false);
        }

        foreach (PassiveSkillInfoMono skill in _myPassiveSkillInfoList)
        {
            CommonFunction.SetObjActive(skill.gameObject, false);
        }
    }

    /// <summary>
    /// 随机登场被动技能
    /// </summary>
    public void CreateRandomSkill(PlayerCtrl _playerCtrl)
    {
        // Requests 3 random passive skills and passes the player's current passive id list. The
        // loop below indexes this result by offer slot, so it must return at least as many skills
        // as _randomPassiveSkillList holds.
        List<RefSkill> _randomSkilList = BaseRefDataSingleton<RefSkillList>.Instance.GetRandomSkill(MySkillType.PASSIVE, 3, _playerCtrl.ppData.passiveSkillIdList);

        for (int i = 0; i < _randomPassiveSkillList.Count; i++)
        {
            RefSkill randomSkill = _randomSkilList[i];
            SkillPassiveCompoent randomPassive = _randomPassiveSkillList[i];
            CommonFunction.SetIcon(randomPassive.skillImage, randomSkill.skillIcon);
            CommonFunction.SetText(randomPassive.skillName, randomSkill.skillName);
            // Storing the PlayerCtrl and RefSkill on the component lets SelectPassiveSkill recover
            // both from the clicked object alone.
            randomPassive.SetPlayerCtrl(_playerCtrl);
            randomPassive.SetRefSkill(randomSkill);
            // Assigning rather than adding means repeated offers never fire SelectPassiveSkill
            // twice.
            EventTriggerListener.Get(randomPassive.skillButton).onClick = SelectPassiveSkill;
        }
        // The panel is shown only after every slot has its icon, text and data.
        CommonFunction.SetObjActive(_randomPassiveObj, true);
    }

    /// <summary>
    /// 设置技能
    /// </summary>
    /// <param name="go"></param>
    private void SelectPassiveSkill(GameObject go)
    {
        // Expects the SkillPassiveCompoent to sit on the same GameObject as the skillButton the
        // click was registered on.
        SkillPassiveCompoent skillButton = go.GetComponent<SkillPassiveCompoent>();
        // The offer panel closes before the choice is applied, so one click picks exactly one
        // skill.
        CommonFunction.SetObjActive(_randomPassiveObj, false);
        skillButton.GetPlayerCtrl().SetPassiveSkill(skillButton.GetRefSkill());
    }

    /// <summary>
    /// 更新我所选被动技能列表
    /// </summary>
    /// <param name="_playerCtrl"></param>
    /// <param name="_mySkill"></param>
    public void UpdateMyPassiveSkillList(PlayerCtrl _playerCtrl, List<int> _mySkill)
    {
        // Counts every id, including those skipped below for lacking a RefSkill.
        _mySkillCount = _mySkill.Count;
        for (int i = 0; i < _mySkill.Count; i++)
        {
            RefSkill _skill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_mySkill[i]);
            // An unknown id is skipped without shifting later ones, so slot i always matches
            // _mySkill[i]; the skipped slot keeps its earlier state.
            if (_skill == null)
                continue;
            // Slots past _mySkill.Count are not hidden here; InitPassiveSkill hides them all.
            SkillPassiveCompoent _skillButton = _myPassiveSkillList[i];
            CommonFunction.SetObjActive(_skillButton.skillImage.gameObject, true);
            CommonFunction.SetIcon(_skillButton.skillImage, _skill.skillIcon);
            PassiveSkillInfoMono _skillInfo = _myPassiveSkillInfoList[i];
            CommonFunction.SetObjActive(_skillInfo.gameObject, true);
            CommonFunction.SetIcon(_skillInfo.Img_Icon, _skill.skillIcon);
            CommonFunction.SetText(_skillInfo.Txt_Des, _skill.skillDescribe);
        }
    }

    private void InitSkillButton(List<int> customSkillList = null)
    {
        //把技能按顺序安放
        int skillIndex = 0;
        foreach (int skillId in customSkillList)
        {
            // A missing RefSkillInfo skips the id and its slot. A missing RefSkill still creates
            // the button and only logs that the icon is missing.
            RefSkillInfo skillInfo = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(skillId);
            RefSkill _skill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(skillId);
            if (skillInfo == null)
                continue;
            // Button types 1 to 4 pick the click, direction, circle and walking prefabs. Any other
            // value creates nothing, but skillIndex still advances, leaving that slot empty.
            switch (skillInfo.skillButtonType)
            {
                case 1:
                    // Each case repeats the same setup: instantiate, activate, parent under this
                    // object, reset scale to one and copy the slot's local position.
                    GameObject ClickSkillButtonObj = GameObject.Instantiate(ClickSkillButtonPrefab);
                    ClickSkillButtonObj.SetActive(true);
                    ClickSkillButtonObj.transform.SetParent(this.transform);
                    ClickSkillButtonObj.transform.localScale = Vector3.one;
                    ClickSkillButtonObj.transform.localPosition = allSkillPos_T[skillIndex].localPosition;
                    //添加技能处理脚本
                    SkillEventComponent clickSkillEventComponent = myPlayerCtrl.gameObject.AddComponent<SkillEventComponent>();
                    //获取按键
                    SkillJsComponent clickSkillButtonJoystick = ClickSkillButtonObj.GetComponent<SkillJsComponent>();
                    clickSkillButtonJoystick.skillEventComponent = clickSkillEventComponent;
                    allSkillButtonJoystick.Add(clickSkillButtonJoystick);
                    // A click button does not drag; touch down starts BeginClickCircleAim and
                    // release fires ClickSkill.
                    clickSkillButtonJoystick.Js.isDrag = false;
                    clickSkillButtonJoystick.Js.onTouchStart = clickSkillEventComponent.BeginClickCircleAim;
                    clickSkillButtonJoystick.Js.onTouchEnd = clickSkillEventComponent.ClickSkill;
                    // Subscribing here lets the cancel area reach this handler; Init on the
                    // handler runs only after the button wiring is complete.
                    setSkillCancel += clickSkillEventComponent.SetInCancel;
                    clickSkillEventComponent.Init(skillInfo, clickSkillButtonJoystick);

                    // The icon comes from the RefSkill. Exactly one of the two covers is shown:
                    // the hero cover for HERO skills, the other cover for every other type.
                    if (_skill != null)
                    {
                        clickSkillButtonJoystick.skillImage.sprite = CommonFunction.loadSprite(_skill.skillIcon);
                        CommonFunction.SetObjActive(clickSkillButtonJoystick.Obj_HeroSkillCover, _skill.skillType == MySkillType.HERO);
                        CommonFunction.SetObjActive(clickSkillButtonJoystick.Obj_SkillCover, _skill.skillType != MySkillType.HERO);
                    }
                    else { DebugGame.LogError("技能" + skillId + "未配置图标请检查"); }


                    break;
                case 2:
                    GameObject DirectionAimSkilObj = GameObject.Instantiate(DirectionAimSkillJsPrefab);
                    DirectionAimSkilObj.SetActive(true);
                    DirectionAimSkilObj.transform.SetParent(this.transform);
                    DirectionAimSkilObj.transform.localScale = Vector3.one;
                    DirectionAimSkilObj.transform.localPosition = allSkillPos_T[skillIndex].localPosition;
                    //添加技能处理脚本
                    SkillEventComponent directSkillEventComponent = myPlayerCtrl.gameObject.AddComponent<SkillEventComponent>();
                    //获取按键
                    SkillJsComponent directSkillButtonJoystick = DirectionAimSkilObj.GetComponent<SkillJsComponent>();
                    directSkillButtonJoystick.skillEventComponent = directSkillEventComponent;
                    allSkillButtonJoystick.Add(directSkillButtonJoystick);
                    // Direction aim uses all three stages: start, move and release.
                    directSkillButtonJoystick.Js.onTouchStart = directSkillEventComponent.TouchStartDirectionAim;
                    directSkillButtonJoystick.Js.onMove = directSkillEventComponent.InDirectionAim;
                    directSkillButtonJoystick.Js.onTouchEnd = directSkillEventComponent.TouchEndDirectionAim;
                    setSkillCancel += directSkillEventComponent.SetInCancel;
                    directSkillEventComponent.Init(skillInfo, directSkillButtonJoystick);


                    if (_skill != null)
                    {
                        directSkillButtonJoystick.skillImage.sprite = CommonFunction.loadSprite(_skill.skillIcon);
                        CommonFunction.SetObjActive(directSkillButtonJoystick.Obj_HeroSkillCover, _skill.skillType == MySkillType.HERO);
                        CommonFunction.SetObjActive(directSkillButtonJoystick.Obj_SkillCover, _skill.skillType != MySkillType.HERO);

                    }
                    else { DebugGame.LogError("技能" + skillId + "未配置图标请检查"); }
                    break;
                case 3:
                    GameObject CircleAimSkillButtonObj = GameObject.Instantiate(CircleAimSkillJsPrefab);
                    CircleAimSkillButtonObj.SetActive(true);
                    CircleAimSkillButtonObj.transform.SetParent(this.transform);
                    CircleAimSkillButtonObj.transform.localScale = Vector3.one;
                    CircleAimSkillButtonObj.transform.localPosition = allSkillPos_T[skillIndex].localPosition;
                    //添加技能处理脚本
                    SkillEventComponent circleSkillEventComponent = myPlayerCtrl.gameObject.AddComponent<SkillEventComponent>();
                    //获取按键
                    SkillJsComponent circleSkillButtonJoystick = CircleAimSkillButtonObj.GetComponent<SkillJsComponent>();
                    circleSkillButtonJoystick.skillEventComponent = circleSkillEventComponent;
                    allSkillButtonJoystick.Add(circleSkillButtonJoystick);
                    // Circle aim follows the same start, move and release pattern with the circle
                    // handlers.
                    circleSkillButtonJoystick.Js.onTouchStart = circleSkillEventComponent.BeginCircleAim;
                    circleSkillButtonJoystick.Js.onMove = circleSkillEventComponent.InCircleAim;
                    circleSkillButtonJoystick.Js.onTouchEnd = circleSkillEventComponent.TouchUpCircleAim;
                    setSkillCancel += circleSkillEventComponent.SetInCancel;
                    circleSkillEventComponent.Init(skillInfo, circleSkillButtonJoystick);

                    if (_skill != null)
                    {
                        circleSkillButtonJoystick.skillImage.sprite = CommonFunction.loadSprite(_skill.skillIcon);
                        CommonFunction.SetObjActive(circleSkillButtonJoystick.Obj_HeroSkillCover, _skill.skillType == MySkillType.HERO);
                        CommonFunction.SetObjActive(circleSkillButtonJoystick.Obj_SkillCover, _skill.skillType != MySkillType.HERO);
                    }
                    else { DebugGame.LogError("技能" + skillId + "未配置图标请检查"); }
                    break;
                case 4:
                    GameObject WalkingAimSkillButtonObj = GameObject.Instantiate(WalkingAimSkillJsPrefab);
                    WalkingAimSkillButtonObj.SetActive(true);
                    WalkingAimSkillButtonObj.transform.SetParent(this.transform);
                    WalkingAimSkillButtonObj.transform.localScale = Vector3.one;
                    WalkingAimSkillButtonObj.transform.localPosition = allSkillPos_T[skillIndex].localPosition;
                    //添加技能处理脚本
                    SkillEventComponent walkingSkillEventComponent = myPlayerCtrl.gameObject.AddComponent<SkillEventComponent>();
                    //获取按键
                    SkillJsComponent walkingSkillButtonJoystick = WalkingAimSkillButtonObj.GetComponent<SkillJsComponent>();
                    walkingSkillButtonJoystick.skillEventComponent = walkingSkillEventComponent;
                    allSkillButtonJoystick.Add(walkingSkillButtonJoystick);
                    // Walking aim binds its own start, move and release handlers in the same way.
                    walkingSkillButtonJoystick.Js.onTouchStart = walkingSkillEventComponent.TouchStartWalkingAim;
                    walkingSkillButtonJoystick.Js.onMove = walkingSkillEventComponent.InWalkingAim;
                    walkingSkillButtonJoystick.Js.onTouchEnd = walkingSkillEventComponent.TouchUpWalkingAim;
                    setSkillCancel += walkingSkillEventComponent.SetInCancel;
                    walkingSkillEventComponent.Init(skillInfo, walkingSkillButtonJoystick);

                    if (_skill != null)
                    {
                        walkingSkillButtonJoystick.skillImage.sprite = CommonFunction.loadSprite(_skill.skillIcon);
                        CommonFunction.SetObjActive(walkingSkillButtonJoystick.Obj_HeroSkillCover, _skill.skillType == MySkillType.HERO);
                        CommonFunction.SetObjActive(walkingSkillButtonJoystick.Obj_SkillCover, _skill.skillType != MySkillType.HERO);
                    }
                    else { DebugGame.LogError("技能" + skillId + "未配置图标请检查"); }
                    break;
                default:
                    break;
            }
            // Advances for every id that had a RefSkillInfo, whether or not a button was created.
            skillIndex++;
        }
        // Runs once, after all buttons exist.
        MyGameManager.Instance.UpdateGuidTest();
    }

    /// <summary>
    /// 进入技能取消区域
    /// </summary>
    /// <param name="eventData"></param>
    private void SkillCancelPointEnter(BaseEventData eventData)
    {
        // Entering sets the flag and broadcasts true. The null check covers the case where no
        // button was created, so nothing is subscribed.
        inSkillCancel = true;
        if(setSkillCancel != null)
            setSkillCancel(inSkillCancel);
    }

    /// <summary>
    /// 离开技能取消区域
    /// </summary>
    /// <param name="eventData"></param>
    private void SkillCancelPointExit(BaseEventData eventData)
    {
        // Leaving broadcasts false to the same handlers, restoring normal release behavior.
        inSkillCancel = false;
        if (setSkillCancel != null)
            setSkillCancel(inSkillCancel);
    }

    public void ResetAllSkillCDTime()
    {
        for (int i = 0; i < allSkillButtonJoystick.Count; i++)
        {
            // Resets the cooldown clock of every button except the one whose skill id is 6006.
            if (allSkillButtonJoystick[i].skillEventComponent.skillInfo.skillId != 6006)
                allSkillButtonJoystick[i].skillClock.ReSetClick();
        }
    }

    public void SlienceAllSkill(bool isSlience)
    {
        // Applies only when the stored PlayerCtrl is the local player, so silence never touches
        // the buttons shown for another player's controller.
        if (myPlayerCtrl.PlayerID == PlayerCtrl.LocalPlayerInstance.PlayerID)
        {
            for (int i = 0; i < allSkillButtonJoystick.Count; i++)
            {
                // The silence overlay is optional per button. Buttons with a joystick are silenced
                // through SetSlient; those without one have their skillButton disabled instead.
                if (allSkillButtonJoystick[i].slienceShow_Trans != null)
                    allSkillButtonJoystick[i].slienceShow_Trans.gameObject.SetActive(isSlience);
                if (allSkillButtonJoystick[i].Js != null)
                    allSkillButtonJoystick[i].Js.SetSlient(isSlience);
                else
                    allSkillButtonJoystick[i].skillButton.enabled = !isSlience;
            }
        }
    }
}
