/*
 * Makes a bot attack on its own. While the bot is not attacking, Update counts down a timer. On
 * expiry it draws a new delay and, if the player can attack outside the guide condition,
 * AimAttackBegin picks a random skill and a facing, aimed at the transform from
 * GetNearOtherTeamPlayerTrans when that player is not dead. Later frames turn the model, trigger
 * the attack animation, and fire the skill over RPC once within 2 degrees; StopAttack resets the
 * animation 0.4 seconds later. Silence cancels a pending turn.
 */
using System.Collections;
using UnityEngine;

public class AI_SkillComponent : MonoBehaviour
{
    private PlayerCtrl playerCtrl;


    bool needTurnback;
    Quaternion targerQ;
    bool needPlayAttackAniWhenTurnBack;
    int tempChosenSkillID;
    /// <summary>
    /// The timer starts at 5, so the first automatic attack comes 5 seconds after updates begin;
    /// later waits are drawn between 2 and 5 seconds.
    /// </summary>
    float autoAttackTimeCounter = 5f;

    private void Awake()
    {
        playerCtrl = GetComponent<PlayerCtrl>();
        if (playerCtrl == null)
        {
            DebugGame.LogError("技能组件未获得玩家控制器");
        }
    }
    void Start()
    {

    }

    void Update()
    {
        // While silenced, a pending turn is dropped and all clients return to the run animation;
        // isAttack is cleared only on the owning client.
        if(playerCtrl.IsSilent)
        {
            if(needTurnback)
            {
                needTurnback = false;
                playerCtrl.playerAni.SetInteger("SkillNum", 0);
                playerCtrl.photonView.RPC("RPC_RunTrigger", PhotonTargets.All, new object[] { });
                if (playerCtrl.photonView.isMine)
                {
                    playerCtrl.isAttack = false;    //关闭攻击状态
                }
            }
            return;
        }

        if (!playerCtrl.isAttack)     //未攻击
        {
            autoAttackTimeCounter -= Time.deltaTime;
            if(autoAttackTimeCounter < 0f)
            {
                autoAttackTimeCounter = Random.Range(2f, 5f);
                if (playerCtrl.CanAttack)      //可攻击
                {
                    // The branch is empty on purpose: with the guide on, the user's guide flag at
                    // 1 and guide level 2, the timer resets but no attack starts.
                    if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1 && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel == 2)
                        ;
                    else
                        AimAttackBegin();
                }
            }
        }


        if (needTurnback)
        {
            // A Lerp factor of 0.4 covers roughly 40% of the remaining rotation each frame; for
            // example, a 100 degree gap shrinks to about 60, then 36.
            playerCtrl.playerAni.transform.rotation = Quaternion.Lerp(playerCtrl.playerAni.transform.rotation, targerQ, 0.4f);
            // The yaw difference the shorter way round (at most 180, so from 359 to 1 is 2) is
            // always below 360, and the block below runs on every turning frame.
            float vAngle = Mathf.Abs(Mathf.DeltaAngle(playerCtrl.playerAni.transform.rotation.eulerAngles.y, targerQ.eulerAngles.y));
            if (vAngle < 360)
            {
                // The attack animation and its RPC fire once, on the first turning frame, not when
                // the turn ends.
                if(needPlayAttackAniWhenTurnBack)
                {
                    needPlayAttackAniWhenTurnBack = false;
                    playerCtrl.playerAni.SetInteger("SkillNum", 1);
                    playerCtrl.photonView.RPC("RPC_AttackTrigger", PhotonTargets.All, new object[] { });
                }

                if(vAngle < 2f)
                {
                    needTurnback = false;
                    playerCtrl.playerAni.transform.rotation = targerQ;
                    AimAttack(playerCtrl.playerAni.transform.rotation.eulerAngles, tempChosenSkillID);
                }
            }
        }

    }


    /// <summary>
    /// 获得一个随机技能类型
    /// </summary>
    /// <returns></returns>
    public int GetOneRandomSkillType()
    {
        var skillList = playerCtrl.ppData.SkillIDList;
        int skillId = 0;
        // Random.Range with int arguments excludes the maximum, so only cases 0 to 3 occur.
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                skillId = 2001;
                break;
            case 1:
                skillId = 1001;
                break;
            case 2:
                skillId = 3001;
                break;
            case 3:
                skillId = 4003;
                break;
            default:
                DebugGame.LogError("出现未匹配的随机技能");
                break;
        }
        return skillId;
    }

    /// <summary>
    /// 攻击准备
    /// </summary>
    public void AimAttackBegin()
    {
        playerCtrl.isAttack = true;
        needTurnback = true;
        needPlayAttackAniWhenTurnBack = true;

        tempChosenSkillID = GetOneRandomSkillType();

        RefSkillInfo superskillInfo;

        // The default facing is a random yaw, kept when no target is found or the target is dead.
        targerQ = Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 360), 0));

        Vector3 nearestPos = new Vector3(0, 0, 0);//最靠近AI的玩家的位置


        Transform nearestEnemy = RoomDataGuiShow.instance.GetNearOtherTeamPlayerTrans(playerCtrl);
        nearestPos = Vector3.zero;
        superskillInfo = BaseRefDataSingleton<RefSkillInfoList>.Instance.GetRefSkillInfoBySkillId(tempChosenSkillID);
        if (nearestEnemy != null)
        {
            nearestPos = nearestEnemy.position;
        }

        if (nearestEnemy != null && (!nearestEnemy.GetComponent<PlayerCtrl>().HasDead))
        {
            targerQ = Quaternion.LookRotation(nearestEnemy.position - playerCtrl.transform.position);
        }

    }


    void AimAttack(Vector3 skillAngle, int _skillId)
    {
        if (!playerCtrl.IsSilent)
        {
            {
                switch (_skillId)
                {
                    case 4003:
                    case 4004:

                    case 4008:
                    case 3001:
                    case 3002:
                    case 1001:
                    case 2001:
                    case 6004:
                        {
                            // Sends a new bullet ID, the shot point position, the facing angles
                            // and the skill id to all clients; any other id only logs an error.
                            playerCtrl.photonView.RPC("RPC_Shot", PhotonTargets.All, new object[] { playerCtrl.GetBulletID(), playerCtrl.bulletShotPoint_T.position, skillAngle, _skillId,false });
                            break;
                        }
                    default:
                        {
                            Debug.LogError("调用未匹配技能类型");
                            break;
                        }

                }
            }
        }
        // StopAttack runs even when silenced or when the id is unmatched, so the owner's isAttack
        // is cleared 0.4 seconds later in every case.
        StartCoroutine(StopAttack());
    }





    #region 其他方法

    IEnumerator delayShakeCamera(float t)
    {
        yield return new WaitForSeconds(t);
    }

    IEnumerator StopAttack()
    {
        yield return new WaitForSeconds(0.4f);
        playerCtrl.playerAni.SetInteger("SkillNum", 0);
        playerCtrl.photonView.RPC("RPC_RunTrigger", PhotonTargets.All, new object[] { });
        if (playerCtrl.photonView.isMine)
        {
            playerCtrl.isAttack = false; //关闭攻击状态
        }
    }


    #endregion


}
