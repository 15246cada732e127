/*
 * Converts touches on a player's skill buttons into casts for the PlayerCtrl on the same
 * GameObject, in four modes: click circle, direction aim, ground circle aim and walking aim. Each
 * mode shows an indicator on press and updates it while the stick drags. On release, the click,
 * direction and circle modes consume the shared cancel flag on PlayerButtonEventReg and check
 * CanAttack, cooldown and silence. They then play the sound, refresh the skill-use task, start the
 * cooldown clock and dispatch by skill id to a PlayerCtrl method or a Photon RPC sent to all
 * clients. Direction casts are not fired on release: AimAttackBegin arms a turn that Update
 * finishes before AimAttack fires and StopAttack ends the attack state. Walking aim runs a
 * continuous skill that Update ends on timeout and delayBreak stops over the network.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
/// <summary>
/// 对技能按钮的Touch的相应函数，由各个技能按钮脚本调用
/// </summary>
public class SkillEventComponent : MonoBehaviour
{
    /// <summary>
    /// Found on the same GameObject in Awake; Update reads it every frame without a null check.
    /// </summary>
    private PlayerCtrl localPlayerCtrl;
    /// <summary>
    /// Config row for the skill: skillId selects the branch in every dispatch switch, and its
    /// range, cooldown, continue and delay times size the indicators and timers.
    /// </summary>
    public RefSkillInfo skillInfo;
    /// <summary>
    /// 摇杆类技能的js，运行时通过Init传入
    /// </summary>
    private SkillJsComponent skillJs;

    /// <summary>
    /// 是否需要转向之后再发射子弹
    /// </summary>
    private bool needTurnback = false;
    /// <summary>
    /// Target facing stored by AimAttackBegin; Update turns the model toward it, and AimAttack for
    /// 1002 sends its yaw truncated to an int.
    /// </summary>
    private Quaternion targerQ;

    /// <summary>
    /// 是否需要在转向完成之后再播发射子弹动画，为单击瞄准使用
    /// </summary>
    private bool needPlayAttackAniWhenTurnBack = false;

    /// <summary>
    /// 是否正在步进瞄准，用来区别普通瞄准
    /// </summary>
    private bool isWalkingAim = false;
    /// <summary>
    /// 记录步进瞄准按钮按了多长时间，用来控制结束步进（比如超时）
    /// </summary>
    private float walkingAimTime = 0;

    /// <summary>
    /// 用来记录开始摇杆瞄准，主要为了控制开始瞄准时是否出指示器
    /// </summary>
    private bool hasDrag = false;
    /// <summary>
    /// Set by InCircleAim once the stick has dragged; TouchUpCircleAim requires it for 6009 and
    /// clears it after each accepted release.
    /// </summary>
    private bool hasCircleAimDrag = false;
    /// <summary>
    /// 记录上一次摇杆的方向，如果方向没有变就不发送状态改变的消息
    /// </summary>
    private Vector2 lastDir = Vector2.zero;

    /// <summary>
    /// Facing computed from lastDir by InWalkingAim, kept so that calls with an unchanged direction
    /// keep turning toward it without recomputing.
    /// </summary>
    private Quaternion lastQuaternion = Quaternion.identity;

    /// <summary>
    /// 摇杆类技能初始化
    /// </summary>
    public void Init(RefSkillInfo _refSkillInfo, SkillJsComponent js)
    {
        // Hide the joystick thumb until an aim starts; skillCancel_TSetActive and BeginCircleAim
        // show it again.
        skillJs = js;
        skillInfo = _refSkillInfo;
        skillJs.Js.thumbTransform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets only the skill data and leaves skillJs untouched, so the touch handlers that read
    /// skillJs still need a joystick supplied through the other overload.
    /// </summary>
    public void Init(RefSkillInfo _refSkillInfo)
    {
        skillInfo = _refSkillInfo;
    }

    private void Awake()
    {
        localPlayerCtrl = GetComponent<PlayerCtrl>();
        if (localPlayerCtrl == null)
            DebugGame.LogError("技能组件未获得玩家控制器");
    }

    private void Update()
    {
        // A death cancels a pending turn and any walking aim, so neither the queued AimAttack nor
        // the walking timeout runs afterwards.
        if (localPlayerCtrl.HasDead)
        {
            needTurnback = false;
            isWalkingAim = false;
        }

        //角色没死才需要执行转向操作
        if (needTurnback)
        {
            // Each frame moves the model 90 percent of the way along the interpolation toward
            // targerQ, so a turn closes in a few frames rather than at a fixed speed.
            localPlayerCtrl.playerAni.transform.rotation = Quaternion.Lerp(localPlayerCtrl.playerAni.transform.rotation, targerQ, 0.9f);

            // Mathf.DeltaAngle gives the shortest signed yaw difference in -180..180, so distance
            // is at most 180 and the check below holds on every turning frame.
            float distance = Mathf.Abs(Mathf.DeltaAngle(localPlayerCtrl.playerAni.transform.rotation.eulerAngles.y, targerQ.eulerAngles.y));
            if (distance<360)
            {
                // The attack animation starts on the first frame of the turn, and only once,
                // because the flag is cleared here while the turn continues.
                if (needPlayAttackAniWhenTurnBack)
                {
                    needPlayAttackAniWhenTurnBack = false;
                    localPlayerCtrl.playerAni.SetInteger("SkillNum", skillInfo.skillAniNum);
                    localPlayerCtrl.photonView.RPC("RPC_AttackTrigger", PhotonTargets.All);
                }
                // The turn finishes once the model is within 2 degrees. For example, 90 degrees
                // off drops to about 9 after one frame, then under 1. Skill 6002 finishes on its
                // first frame without waiting.
                if (distance < 2 || skillInfo.skillId == 6002)
                {
                    needTurnback = false;
                    // Snap to the exact target, then fire with its Euler angles, so the shot does
                    // not carry the leftover fraction of the lerp.
                    localPlayerCtrl.playerAni.transform.rotation = targerQ;//最后转到规定位置
                    AimAttack(localPlayerCtrl.playerAni.transform.rotation.eulerAngles);
                }
            }
        }
        //处于步进瞄准状态且超过技能持续时间时自动断开步进瞄准
        if (isWalkingAim)
        {
            // Counts only while walking aim is held; TouchStartWalkingAim resets it to zero, and
            // TouchUpWalkingAim reads it to pick the cooldown path.
            walkingAimTime += Time.deltaTime;
            if (walkingAimTime >= skillInfo.skillContinueTime)
            {
                // Reaching skillContinueTime ends the walking aim as a release would and recentres
                // the stick. Because walkingAimTime is then at least skillContinueTime, the
                // cooldown starts at once whenever that time is 1 second or more.
                TouchUpWalkingAim();
                skillJs.Js.ResetJoyStick();
            }
        }
    }

    /// <summary>
    /// 单击瞄准技能虚拟摇杆按下触发，普通技能释放时显示的瞄准光环UI即在这里被打开
    /// </summary>
    public void BeginClickCircleAim()
    {
        // These press gates match the release gates in ClickSkill, so a skill on cooldown or
        // silenced shows no indicator.
        if (localPlayerCtrl.CanAttack == false)
            return;
        if (skillJs.skillClock.isCD) return;
        if (skillJs.Js.isSlient) return;
        PlayerButtonEventReg.instance.skillCancel_T.gameObject.SetActive(true);

        float showSize = 0;
        Vector3 aimScale = new Vector3(0, 0, 0);

        localPlayerCtrl.CircleAimRoot_T.gameObject.SetActive(true);
        CommonFunction.SetObjActive(localPlayerCtrl.CircleAimRoot_T.GetComponent<SkillAimShow>().needChangeColorImageList[2].transform.gameObject, false);
        // 4001 and 6008 use a fixed marker size; other skills scale with range. For example, range
        // 5 gives 1.75, which is then divided by playerScaleRate (a rate of 1.25 gives 1.4).
        if (skillInfo.skillId == 4001 || skillInfo.skillId == 6008)
            showSize = 0.35f;
        else
            showSize = skillInfo.skillRange * 0.35f;
        aimScale = new Vector3(showSize, showSize, showSize);
        Transform targetAimTrans = localPlayerCtrl.CircleAimRoot_T.GetComponent<SkillAimShow>().needChangeColorImageList[1].transform;
        targetAimTrans.localPosition = new Vector3(0, -1.06f, 0);
        targetAimTrans.localScale = aimScale / localPlayerCtrl.ppData.playerScaleRate;
    }
    /// <summary>
    /// 单击瞄准技能虚拟摇杆抬起触发，放开手开始单击瞄准攻击
    /// </summary>
    public void ClickSkill()
    {
        // Indicators are hidden before any check, so they close even when the cast is refused or
        // cancelled.
        PlayerButtonEventReg.instance.skillCancel_T.gameObject.SetActive(false);
        localPlayerCtrl.AimAtTarget_T.gameObject.SetActive(false);
        localPlayerCtrl.CircleAimRoot_T.gameObject.SetActive(false);
        // Releasing over the cancel area aborts the cast; the flag is cleared here so the next
        // release is not treated as cancelled too.
        if (PlayerButtonEventReg.instance.inSkillCancel)
        {
            PlayerButtonEventReg.instance.inSkillCancel = false;
            return;
        }
        if (localPlayerCtrl.CanAttack == false)
            return;
        if (skillJs.skillClock.isCD) return;
        if (skillJs.Js.isSlient) return;

        MgrMusic.Instance.SoundPlay(skillInfo.skillId, 1);
        BaseMgrSingleton<MgrTasks>.Instance.RefreshSkillUseTask(skillInfo.skillId);
        // The cooldown callback is empty because this path never disables the joystick, unlike the
        // stick modes, so nothing has to be re-enabled.
        skillJs.skillClock.NeedShowClock(skillInfo.skillCDTimes, localPlayerCtrl.ppData.playerCoolCDRate, () => { });   //开始CD
        localPlayerCtrl.BreakIfInvisible();

        //攻击前摇动作播放
        localPlayerCtrl.BeginAttackAni(skillInfo.skillId);

        // Skill ids not listed below only log an error, and by then the cooldown and the attack
        // animation have already started.
        switch (skillInfo.skillId)
        {
            case 6010:
            case 4005:
            case 2002:
            case 2:
                localPlayerCtrl.photonView.RPC("RPC_CircleSkill_Attack", PhotonTargets.All,
                    localPlayerCtrl.GetBulletID(),
                    localPlayerCtrl.transform.position,skillInfo.skillId);
                break;
            case 3003:
                localPlayerCtrl.Skill_22_Reflect();
                break;
            case 4001:
                localPlayerCtrl.Skill_12_TraceSkill(false);
                break;
            case 4002:
                localPlayerCtrl.Skill_21_Invisible();
                break;
            case 6003:
                localPlayerCtrl.Skill_18_Invincible();
                break;
            case 2004:
                localPlayerCtrl.Skill_2004_DamageReduction();
                break;
            case 6005:
                localPlayerCtrl.Skill_17_SpeedUp();
                break;
            case 6006:
                localPlayerCtrl.Skill_30_ResetSkillCD();
                break;
            case 6007:
                localPlayerCtrl.Skill_6007_Cast();
                break;
            case 6008:
                localPlayerCtrl.Skill_6008_Cast();
                break;
            //不同相对位置
            case 1003:
                // 1003 spawns at the player's x and z but at the shot point's height.
                localPlayerCtrl.photonView.RPC("RPC_CircleSkill_Attack", PhotonTargets.All,
                                           localPlayerCtrl.GetBulletID(),
                                           new Vector3(localPlayerCtrl.transform.position.x,
                                           localPlayerCtrl.bulletShotPoint_T.position.y,
                                           localPlayerCtrl.transform.position.z), skillInfo.skillId);
                break;
            default:
                DebugGame.LogError("调用未匹配技能类型");
                break;
        }
    }
    /// <summary>
    /// 在无定身沉默效果下设置延迟取消沉默
    /// </summary>
    /// <param name="_skillId"></param>
    /// <returns></returns>
    IEnumerator SlienceReset(int _skillId)
    {
        // Acts only when the id passed in is this component's skill. It waits the continue time
        // plus the attack delay (3 + 0.5 = 3.5 seconds, for example), then lifts the silence
        // AimAttack put on every skill.
        if (skillInfo.skillId == _skillId)
        {
            yield return new WaitForSeconds(skillInfo.skillContinueTime + skillInfo.skillAttackDelayTimes);
            PlayerButtonEventReg.instance.SlienceAllSkill(false);
        }
    }
    //------------------------以下为瞄准指示技能（包括摇杆和星形按钮）用的常用接口
    /// <summary>
    /// 瞄准指示技能按下触发相应请求编辑器打开相应UI
    /// </summary>
    public void TouchStartDirectionAim()
    {
        if (localPlayerCtrl.CanAttack == false)
        {
            return;
        }
        if (skillJs.skillClock.isCD) return;
        if (skillJs.Js.isSlient) return;
        skillCancel_TSetActive(true);

        // Remembers where the search system's current target was when the press began, or the
        // origin when there is none.
        Transform searchTemp = localPlayerCtrl.search_T.GetComponent<SearchSystem>().temp_T;
        if (searchTemp != null)
        {
            searchTargetLastPos = searchTemp.position;
        }
        else
        {
            searchTargetLastPos = Vector3.zero;
        }
    }

    /// <summary>
    /// Shows or hides the cancel button, stick thumb and direction indicator together; the
    /// indicator sizes are recalculated on both show and hide.
    /// </summary>
    public void skillCancel_TSetActive(bool active)
    {
        PlayerButtonEventReg.instance.skillCancel_T.gameObject.SetActive(active);
        skillJs.Js.thumbTransform.gameObject.SetActive(active);
        if (active)
        {
            // On show, the indicator starts along search_T's facing, so an unmoved stick casts
            // that way; 6001 and 6002 take the shot point's facing instead.
            localPlayerCtrl.AimAtTarget_T.rotation = localPlayerCtrl.search_T.rotation;

            if (skillInfo.skillId == 6001 || skillInfo.skillId == 6002)//不搜索目标的技能
            {
                localPlayerCtrl.AimAtTarget_T.rotation = localPlayerCtrl.bulletShotPoint_T.rotation;
            }
        }

        // Size grows with range. For example, range 5 gives 0.6, an arrow of (0.3, 0.6, 0.3) and a
        // range circle of 2.4 on every axis, both divided by playerScaleRate.
        float showSize = skillInfo.skillRange / 10 + 0.1f;
        Vector3 arrowScale = new Vector3(0.3f, showSize, 0.3f);
        Vector3 rangeScale = new Vector3(showSize * 4, showSize * 4, showSize * 4);
        localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[0].transform.localScale = rangeScale / localPlayerCtrl.ppData.playerScaleRate;
        // Images 1 to 3 are hidden first, so exactly one shape stays visible after the branch
        // below: image 2 for 1002, image 3 for 2008, image 1 otherwise.
        CommonFunction.SetObjActive(localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[1].transform.gameObject, false);
        localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[2].transform.localScale = arrowScale / localPlayerCtrl.ppData.playerScaleRate;
        CommonFunction.SetObjActive(localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[2].transform.gameObject, false);
        CommonFunction.SetObjActive(localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[3].transform.gameObject, false);
        if (skillInfo.skillId == 1002)
        {
            localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[2].transform.localScale = Vector3.one;
            // For 1002 and 2008, the range circle is set without the playerScaleRate division
            // applied above.
            localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[0].transform.localScale = rangeScale;
            CommonFunction.SetObjActive(localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[2].transform.gameObject, true);
        }
        else if (skillInfo.skillId == 2008)
        {
            localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[3].transform.localScale = Vector3.one;
            localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[0].transform.localScale = rangeScale;
            CommonFunction.SetObjActive(localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[3].transform.gameObject, true);
        }
        else
        {
            localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[1].transform.localScale = arrowScale / localPlayerCtrl.ppData.playerScaleRate;
            CommonFunction.SetObjActive(localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[1].transform.gameObject, true);
        }
        // Ranges above 6 hide the range circle and keep only the pointer.
        if (skillInfo.skillRange > 6)
        {
            CommonFunction.SetObjActive(localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[0].transform.gameObject, false);
        }
        else
        {
            CommonFunction.SetObjActive(localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().needChangeColorImageList[0].transform.gameObject, true);
        }

        // The root is toggled last, after its images are configured.
        localPlayerCtrl.AimAtTarget_T.gameObject.SetActive(active);
    }

    public void BeginDirectionAim()
    {
        if (localPlayerCtrl.CanAttack == false)
            return;
        if (skillJs.skillClock.isCD) return;
        if (skillJs.Js.isSlient) return;
        // Marks that a drag aim began; TouchEndDirectionAim clears it.
        hasDrag = true;
        skillCancel_TSetActive(true);
    }
    /// <summary>
    /// 拖动时的小光环指示器指示方向
    /// </summary>
    /// <param name="direction"></param>
    public void InDirectionAim(Vector2 direction)
    {
        if (localPlayerCtrl.CanAttack == false)
            return;
        if (skillJs.Js.isSlient) return;
        // Drags before the joystick reports an initialized drag are ignored, and an unchanged
        // direction skips the rotation.
        if (!skillJs.Js._isInitDrag) return;

        if (direction != lastDir)
        {
            lastDir = direction;
            // Stick x maps to world x and stick y to world z, then the camera yaw is added. For
            // example, stick (1, 0) gives yaw 90, and with the camera at yaw 45 the indicator
            // points to 135. lastDir is shared with InWalkingAim.
            localPlayerCtrl.AimAtTarget_T.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y)) * Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
        }
    }

    public void TouchEndDirectionAim()
    {
        if (skillJs.skillClock.isCD) return;
        if (skillJs.Js.isSlient) return;
        skillCancel_TSetActive(false);

        if (PlayerButtonEventReg.instance.inSkillCancel)
        {
            PlayerButtonEventReg.instance.inSkillCancel = false;
            return;
        }
        if (localPlayerCtrl.CanAttack == false)
            return;
        MgrMusic.Instance.SoundPlay(skillInfo.skillId, 1);
        BaseMgrSingleton<MgrTasks>.Instance.RefreshSkillUseTask(skillInfo.skillId);
        // The joystick stays disabled until the cooldown clock runs its callback.
        skillJs.Js.SetEnable(false);
        skillJs.skillClock.NeedShowClock(skillInfo.skillCDTimes, localPlayerCtrl.ppData.playerCoolCDRate, () => { skillJs.Js.SetEnable(true); });   //开始CD

        localPlayerCtrl.BreakIfInvisible();

        // The cast is not fired here: Update turns the model to the indicator's facing, starts the
        // animation, then calls AimAttack.
        AimAttackBegin(localPlayerCtrl.AimAtTarget_T.rotation);
        hasDrag = false;
    }

    /// <summary>
    /// Holds the target position captured by TouchStartDirectionAim.
    /// </summary>
    private Vector3 searchTargetLastPos = Vector3.zero;

    /// <summary>
    /// 瞄准指示技能手指抬起后请求显示瞄准技能UI
    /// </summary>
    /// <param name="skillAngle"></param>
    public void AimAttack(Vector3 skillAngle)
    {
        // Called by Update with the Euler angles of the finished turn. It fires the effect for the
        // skill id, then schedules StopAttack, except after the early return for 2003.
        int id = skillInfo.skillId;
        switch (id)
        {
            case 1001:
            case 4003:
            case 4004:
            case 4008:
            case 6004:
            case 2001:
            case 3001:
            case 3002:
                localPlayerCtrl.photonView.RPC("RPC_Shot", PhotonTargets.All, localPlayerCtrl.GetBulletID(),
                    localPlayerCtrl.bulletShotPoint_T.position,
                    skillAngle, id,false);
                break;
            case 1002:
                localPlayerCtrl.photonView.RPC("RPC_Skill14_Shot", PhotonTargets.All,
                                     localPlayerCtrl.GetBulletID(),
                                     transform.position,
                                     10,
                                     0.5f,
                                     (int)targerQ.eulerAngles.y,
                                     25, id,false);
                break;
            case 2003:
                // For 2003, the vector from the shot point to flashDistancePoint_T is stretched to
                // length skillRange. For example, a point 4 units away with range 8 gives a ratio
                // of 2 and an end point 8 units out along the same line.
                Vector3 v3Dis = localPlayerCtrl.inductorMgr.flashDistancePoint_T.position - localPlayerCtrl.bulletShotPoint_T.position;
                float disOld = Vector3.Distance(localPlayerCtrl.inductorMgr.flashDistancePoint_T.position, localPlayerCtrl.bulletShotPoint_T.position);
                float fDis = skillInfo.skillRange;
                // Ranges under 1 log and return before the RPC and before StopAttack is scheduled.
                if (fDis < 1)
                {
                    DebugGame.LogError("回旋镖技能设置距离过短请检查！");
                    return;
                }
                float disRatio = fDis / disOld;
                Vector3 V3_StartNew = localPlayerCtrl.bulletShotPoint_T.position + v3Dis * disRatio; //缩放后实际坐标

                localPlayerCtrl.photonView.RPC("RPC_Skill15_Shot", PhotonTargets.All,
                    localPlayerCtrl.GetBulletID(),
                    localPlayerCtrl.bulletShotPoint_T.position,
                    V3_StartNew,id,false);

                break;
            case 6001:
                // 6001 also turns WalkingDir_T to the aimed angle before the area attack at the
                // player's position.
                localPlayerCtrl.WalkingDir_T.rotation = Quaternion.Euler(skillAngle);
                localPlayerCtrl.photonView.RPC("RPC_CircleSkill_Attack", PhotonTargets.All,
                                localPlayerCtrl.GetBulletID(),
                                localPlayerCtrl.transform.position,
                                id);
                break;
            case 1005:
                // 1005 and 2008 silence every skill button and start a continuous skill;
                // SlienceReset lifts the silence after the skill's continue and delay times.
                PlayerButtonEventReg.instance.SlienceAllSkill(true);
                localPlayerCtrl.photonView.RPC("RPC_ContinueSkill_Attack", PhotonTargets.All,
                                skillInfo.skillId);
                StartCoroutine(SlienceReset(1005));
                break;
            case 2008:
                PlayerButtonEventReg.instance.SlienceAllSkill(true);
                localPlayerCtrl.photonView.RPC("RPC_ContinueSkill_Attack", PhotonTargets.All,
                                skillInfo.skillId);
                StartCoroutine(SlienceReset(2008));
                break;
            case 6002:
                localPlayerCtrl.Skill_16_Flash();
                break;
            default:
                DebugGame.LogError("调用未匹配技能类型" + id);
                break;
        }

        // skillAttackDelayTimes sets how long the attack pose is held before StopAttack sends the
        // run trigger.
        StartCoroutine(StopAttack(skillInfo.skillAttackDelayTimes));
    }

    /// <summary>
    /// 如果攻击动作要延迟帧播动作最后一帧操作
    /// </summary>
    /// <param name="delayTime"></param>
    /// <returns></returns>
    IEnumerator StopAttack(float delayTime)
    {
        // After the delay, reset SkillNum to 0, send the run trigger to every client, and clear
        // isAttack only on the owning client.
        yield return new WaitForSeconds(delayTime);
        localPlayerCtrl.playerAni.SetInteger("SkillNum", 0);
        localPlayerCtrl.photonView.RPC("RPC_RunTrigger", PhotonTargets.All);
        if (localPlayerCtrl.photonView.isMine)
            localPlayerCtrl.isAttack = false; //结束攻击状态
    }

    /// <summary>
    /// 开始转向进而准备攻击
    /// </summary>
    /// <param name="targer"></param>
    public void AimAttackBegin(Quaternion targer)
    {
        // isAttack is true only for skills with skillDoNotMoveWhenAttack set; StopAttack clears it
        // later.
        localPlayerCtrl.isAttack = skillInfo.skillDoNotMoveWhenAttack; //开始攻击状态
        needTurnback = true;
        needPlayAttackAniWhenTurnBack = true;
        targerQ = targer;
    }

    //圈圈技能的相关函数
    public void BeginCircleAim()
    {
        if (localPlayerCtrl.CanAttack == false)
            return;
        if (skillJs.skillClock.isCD) return;
        if (skillJs.Js.isSlient) return;

        // For 3005, 4007 and 1007, a search within range starts, and its hits call InTriggerCollis
        // to move the marker. The flag is reset after BeginSearch is called.
        SkillAimShow aimShowelement = localPlayerCtrl.CircleAimRoot_T.GetComponent<SkillAimShow>();
        if (skillInfo.skillId == 3005 || skillInfo.skillId == 4007
            || skillInfo.skillId == 1007)
        {
            aimShowelement.BeginSearch(localPlayerCtrl, skillInfo.skillRange);
            _isTriggerCollis = false;
            aimShowelement.onTriggerCollis = InTriggerCollis;
        }

        PlayerButtonEventReg.instance.skillCancel_T.gameObject.SetActive(true);

        float showSize = 0;
        localPlayerCtrl.CircleAimRoot_T.gameObject.SetActive(true);
        localPlayerCtrl.AimAtTarget_T.gameObject.SetActive(false);
        skillJs.Js.thumbTransform.gameObject.SetActive(true);

        Transform targetAimTrans = aimShowelement.needChangeColorImageList[1].transform;
        Transform tragetAttackShowTran = aimShowelement.needChangeColorImageList[2].transform;
        CommonFunction.SetObjActive(tragetAttackShowTran.gameObject, true);
        // The marker is fixed at 0.7, and the reachable area is range times 0.4 (range 6 gives
        // 2.4, for example); both are divided by playerScaleRate.
        showSize = 0.7f;
        Vector3 aimScale = new Vector3(showSize, showSize, showSize);
        showSize = skillInfo.skillRange * 0.4f;
        Vector3 rangeScale = new Vector3(showSize, showSize, showSize);
        // If a search hit has already placed the marker, its position is kept; otherwise it is set
        // to the local offset (0, -1.06, 0).
        if (_isTriggerCollis == false)
        {
            targetAimTrans.localPosition = new Vector3(0, -1.06f, 0);
        }
        targetAimTrans.localScale = aimScale / localPlayerCtrl.ppData.playerScaleRate;
        tragetAttackShowTran.localPosition = new Vector3(0, -1.06f, 0);
        tragetAttackShowTran.localScale = rangeScale / localPlayerCtrl.ppData.playerScaleRate;
        // The indicator root takes the camera yaw, the same yaw InCircleAim adds to drag
        // directions.
        localPlayerCtrl.CircleAimRoot_T.rotation = Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
    }
    bool _isTriggerCollis = false;
    /// <summary>
    /// Search callback: sets the flag and moves the marker to the hit's x and z at height 0.07.
    /// </summary>
    void InTriggerCollis(Vector3 targetPos)
    {
        _isTriggerCollis = true;
        Transform targetAimTrans = localPlayerCtrl.CircleAimRoot_T.GetComponent<SkillAimShow>().needChangeColorImageList[1].transform;
        targetAimTrans.position = new Vector3(targetPos.x, 0.07f, targetPos.z);
    }
    public void TouchUpCircleAim()
    {
        PlayerButtonEventReg.instance.skillCancel_T.gameObject.SetActive(false);
        localPlayerCtrl.CircleAimRoot_T.gameObject.SetActive(false);
        skillJs.Js.thumbTransform.gameObject.SetActive(false);
        if (skillJs.skillClock.isCD) return;
        if (PlayerButtonEventReg.instance.inSkillCancel)
        {
            PlayerButtonEventReg.instance.inSkillCancel = false;
            return;
        }
        if (localPlayerCtrl.CanAttack == false)
            return;
        if (skillJs.Js.isSlient) return;
        int id = skillInfo.skillId;
        // Jump skill 6009 is cast only after a drag, so a tap without moving the stick casts
        // nothing; the drag flag is cleared only past this point.
        if (id == 6009 && hasCircleAimDrag == false)
        {
            DebugGame.LogError("跳跃技能没拖动，则不释放技能！");
            return;
        }
        hasCircleAimDrag = false;
        MgrMusic.Instance.SoundPlay(skillInfo.skillId, 1);
        BaseMgrSingleton<MgrTasks>.Instance.RefreshSkillUseTask(skillInfo.skillId);
        
        // Face the direction InCircleAim last set on AimAtTarget_T.
        localPlayerCtrl.playerAni.transform.rotation = localPlayerCtrl.AimAtTarget_T.rotation;
        if (id == 6009)
        {
            Vector3 xy = new Vector3(localPlayerCtrl.CircleAimTarget_T.position.x, 0.6f, localPlayerCtrl.CircleAimTarget_T.position.z);
            RaycastHit hit;//射线回传的信息
            // Sweeps a sphere of radius 0.2 from y 20.6 above the target down 20 units against the
            // Wall layer; a hit aborts the jump before the cooldown starts.
            if (Physics.SphereCast(xy + new Vector3(0, 20.0f, 0), 0.2f, Vector3.down, out hit, 20,
                  1 << LayerMask.NameToLayer("Wall")))
            {
                DebugGame.LogWarning("选中位置有墙体");
                return;
            }
        }
        localPlayerCtrl.BreakIfInvisible();
        skillJs.Js.SetEnable(false);
        skillJs.skillClock.NeedShowClock(skillInfo.skillCDTimes, localPlayerCtrl.ppData.playerCoolCDRate, () => { skillJs.Js.SetEnable(true); });   //开始CD
        switch (id)
        {

            case 9:
            case 11:
            case 1004:
            case 3005:
            case 4007:
                localPlayerCtrl.BeginAttackAni(id);
                localPlayerCtrl.photonView.RPC("RPC_CircleSkill_Attack", PhotonTargets.All,
                    localPlayerCtrl.GetBulletID(),
                    localPlayerCtrl.CircleAimTarget_T.position, skillInfo.skillId);
                break;
            case 1007:
                // 1007 uses its own RPC, which also carries PlayerID, and skips BeginAttackAni.
                localPlayerCtrl.photonView.RPC("RPC_1007_Attack", PhotonTargets.All,
                   localPlayerCtrl.GetBulletID(),
                   localPlayerCtrl.CircleAimTarget_T.position, localPlayerCtrl.PlayerID);
                break;
            case 6009://跳跃技能
                localPlayerCtrl.BeginAttackAni(id);
                localPlayerCtrl.Skill_6009_Flash(localPlayerCtrl.CircleAimTarget_T.position);
                break;
            default:
                DebugGame.LogError("技能释放组件接收到未知技能类型" + id);
                break;
        }
    }
    //圈圈技能的拖动响应
    public void InCircleAim(Vector2 direction)
    {
        // Unlike the direction drag handler, this does not check CanAttack.
        if (skillJs.Js.isSlient) return;
        if (!skillJs.Js._isInitDrag) return;
        hasCircleAimDrag = true;
        // Stick direction scaled by range gives the target's local x and z, keeping its height.
        // For example, direction (0.5, 0) with range 8 aims 4 units along x; each call closes 90
        // percent of the gap.
        Vector3 targetV3 = new Vector3(direction.x * skillInfo.skillRange, localPlayerCtrl.CircleAimTarget_T.localPosition.y, direction.y * skillInfo.skillRange);
        localPlayerCtrl.CircleAimTarget_T.localPosition = Vector3.Lerp(localPlayerCtrl.CircleAimTarget_T.localPosition, targetV3, 0.9f);
        localPlayerCtrl.AimAtTarget_T.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y)) * Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
    }
    //新的设置取消释放状态
    public void SetInCancel(bool cancel)
    {
        // Recolours whichever indicator is showing to mark the cancel state.
        if (localPlayerCtrl.CircleAimRoot_T.gameObject.activeSelf)
            localPlayerCtrl.CircleAimRoot_T.GetComponent<SkillAimShow>().SetShowColor(cancel);
        if (localPlayerCtrl.AimAtTarget_T.gameObject.activeSelf)
            localPlayerCtrl.AimAtTarget_T.GetComponent<SkillAimShow>().SetShowColor(cancel);
    }

    //------------------------一下为步进类型的技能
    //步进瞄准
    public void TouchStartWalkingAim()
    {
        // Only silence is checked at press; the continuous skill starts on every client right
        // away, and Update counts the hold time from zero.
        if (skillJs.Js.isSlient) return;
        PlayerButtonEventReg.instance.skillCancel_T.gameObject.SetActive(true);
        localPlayerCtrl.InWalkingAim = true;
        isWalkingAim = true;
        walkingAimTime = 0;
        localPlayerCtrl.BreakIfInvisible();
        localPlayerCtrl.photonView.RPC("RPC_ContinueSkill_Attack", PhotonTargets.All,skillInfo.skillId);
    }
    //步进移动表现移动
    public void InWalkingAim(Vector2 direction)
    {
        // A positive value in player state entry 3, or a death, ends the walking aim and recentres
        // the stick before any turning.
        if (localPlayerCtrl.GetPlayerState()[3] > 0 || localPlayerCtrl.HasDead)
        {
            TouchUpWalkingAim();
            skillJs.Js.ResetJoyStick();
            return;
        }
        if (skillJs.Js.isSlient) return;
        if (direction != lastDir)
        {
            lastDir = direction;
            lastQuaternion = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y)) * Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);
        }
        // Lerps on every call, so the model keeps closing on the last target facing even when the
        // direction is unchanged.
        localPlayerCtrl.playerAni.transform.rotation = Quaternion.Lerp(localPlayerCtrl.playerAni.transform.rotation, lastQuaternion, 0.9f);
    }
    //步进断开
    public void TouchUpWalkingAim()
    {
        PlayerButtonEventReg.instance.skillCancel_T.gameObject.SetActive(false);
        if (PlayerButtonEventReg.instance.inSkillCancel)
        {
            PlayerButtonEventReg.instance.inSkillCancel = false;
            // The skill has run since the touch, so a cancel ends it at once as a release after a
            // second does: the walking aim and the continuous skill stop and the cooldown starts.
            walkingAimTime = Mathf.Max(walkingAimTime, 1f);
        }
        // Returns when the walking aim has already ended, so a call after the timeout or a death
        // repeats nothing.
        if (!isWalkingAim) return;
        if (skillJs.Js.isSlient) return;
        MgrMusic.Instance.SoundPlay(skillInfo.skillId, 1);
        BaseMgrSingleton<MgrTasks>.Instance.RefreshSkillUseTask(skillInfo.skillId);
        isWalkingAim = false;
        localPlayerCtrl.InWalkingAim = false;
        skillJs.Js.SetEnable(false);
        // Releases under one second delay the cooldown and the break by skillContinueTime minus
        // 0.1; for example, a continue time of 3 with a release at 0.4 seconds waits 2.9 seconds.
        // Holds of a second or more start the cooldown now and break with t 0.
        float cdTime = 0; //处理用技能改变策划配出来的技能时间的问题
        if (walkingAimTime < 1)
        {
            cdTime = skillInfo.skillContinueTime - 0.1f;
        }
        else
        {
            skillJs.skillClock.NeedShowClock(skillInfo.skillCDTimes, localPlayerCtrl.ppData.playerCoolCDRate, () => { skillJs.Js.SetEnable(true); });   //开始CD
        }

        StartCoroutine(delayBreak(cdTime));
    }
    /// <summary>
    /// A t of 0 means TouchUpWalkingAim already started the cooldown, so only the break is sent;
    /// any other t starts the cooldown here after the wait.
    /// </summary>
    IEnumerator delayBreak(float t)
    {
        yield return new WaitForSeconds(t);
        if (t != 0)
        {
            skillJs.skillClock.NeedShowClock(skillInfo.skillCDTimes, localPlayerCtrl.ppData.playerCoolCDRate, () => { skillJs.Js.SetEnable(true); });   //开始CD
        }
        localPlayerCtrl.photonView.RPC("RPC_ContinueSkillBreak", PhotonTargets.All);
    }
}
