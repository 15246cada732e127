/*
 * Computes a landing point for a flash by raycasting toward walls, and, once BeginMoveSearch
 * supplies a PlayerCtrl, steers that controller around walls. While no wall is touched, Update
 * picks a random flat direction every 5 to 8 seconds. When this object's trigger meets a wall,
 * OnTriggerEnter probes left and right and stores a direction code. Update then steers that way
 * until OnTriggerExit finds no walls still overlapping. Update and the trigger callbacks share
 * triggerWallCount, inSmartMove and tempDirType.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InductorManager : MonoBehaviour
{
    public Transform playerPoint_T;
    public Transform flashDistancePoint_T;
    public Transform flashTargetPoint_T;

    public Transform AiPointRight_T;
    public Transform AiPointLeft_T;
    public SphereCollider AiCollider;

    /// <summary>
    /// Replaced in Awake by the distance to flashDistancePoint_T measured at the player's height,
    /// and used as the wall raycast length in GetFlashPoint.
    /// </summary>
    private float flashDistance = 5f;
    /// <summary>
    /// Set in Awake to the distance to AiPointRight_T and used as the probe length for both sides.
    /// </summary>
    private float smartAiDistance = 1f;
    private float randomMoveTimeCounter = 2f;

    private bool moveSmart = false;
    [HideInInspector]
    public bool inSmartMove = false;
    /// <summary>
    /// Number of wall colliders now inside the trigger; smart movement ends only when it returns to
    /// zero, so leaving one of two overlapping walls keeps it going.
    /// </summary>
    private int triggerWallCount = 0;

    private PlayerCtrl playerCtrl;

    /// <summary>
    /// 1 steers toward AiPointRight_T, 2 toward AiPointLeft_T, and 3 away from flashTargetPoint_T.
    /// </summary>
    private int tempDirType;

    void Awake()
    {
        Vector3 flashDistancePoint = new Vector3(flashDistancePoint_T.position.x, playerPoint_T.position.y, flashDistancePoint_T.position.z);
        flashDistance = Vector3.Distance(playerPoint_T.position, flashDistancePoint);

        smartAiDistance = Vector3.Distance(transform.position, AiPointRight_T.position);
    }

    void Update()
    {
        if(moveSmart)
        {
            if(!inSmartMove)
            {
                randomMoveTimeCounter -= Time.deltaTime;
                if (randomMoveTimeCounter < 0)
                {
                    randomMoveTimeCounter = UnityEngine.Random.Range(5.0f, 8.0f);

                    // X and Z are each drawn from -1 to 1 with Y at 0, so the direction stays on
                    // the ground plane.
                    playerCtrl.randomV3 = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), 0, UnityEngine.Random.Range(-1.0f, 1.0f));
                }
            }
            else
            {
                // Recomputed every frame from the current transforms, so the direction follows
                // this object as it moves.
                switch (tempDirType)
                {
                    case 1:
                        playerCtrl.randomV3 = AiPointRight_T.position - transform.position;
                        break;
                    case 2:
                        playerCtrl.randomV3 = AiPointLeft_T.position - transform.position;
                        break;
                    case 3:
                        playerCtrl.randomV3 = transform.position - flashTargetPoint_T.position;
                        break;
                }
            }

            

            if (playerCtrl.randomV3 != Vector3.zero)
            {
                playerCtrl.SmartMove(playerCtrl.randomV3);
            }
        }
    }

    public Vector3 GetFlashPoint()
    {
        Vector3 flashDistancePoint = new Vector3(flashDistancePoint_T.position.x, playerPoint_T.position.y, flashDistancePoint_T.position.z);
        Vector3 flashDir = Vector3.Normalize(flashDistancePoint - playerPoint_T.position);


        Vector3 orignPoint = playerPoint_T.position;

        Vector3 resultPosition = Vector3.zero;

        Debug.DrawRay(orignPoint, flashDir, Color.blue, 3.0f);
        RaycastHit hit;
        if (Physics.Raycast(orignPoint, flashDir, out hit, flashDistance,1<<LayerMask.NameToLayer("Wall")))
        {
            // The hit point is lifted to the target's height, then shifted by the offset between
            // the distance point and the target point.
            resultPosition = new Vector3(hit.point.x, flashTargetPoint_T.position.y, hit.point.z);
            resultPosition += flashTargetPoint_T.position - flashDistancePoint_T.position;
            // A collider on the Wall layer without the Wall tag keeps the shifted hit point.
            if(hit.transform.tag == "Wall")
            {
                // 墙，开始寻找周边能落脚的点
                for (int i = 0; i < 6; i++)
                {
                    // Steps back against the flash direction by 0, 0.3, 0.6 and so on up to 1.5
                    // units from the target.
                    Vector3 resultDirect = -flashDir * i * 0.3f;

                    Debug.DrawLine(flashTargetPoint_T.position + resultDirect, flashTargetPoint_T.position + new Vector3(0, 6, 0) + resultDirect, Color.red, 2.0f);

                    RaycastHit hit2;
                    // A sphere of radius 0.4 cast down from 20 units above that hits no wall marks
                    // a free spot; if all six are blocked, the shifted hit point is kept.
                    if (!Physics.SphereCast(flashTargetPoint_T.position + new Vector3(0, 20, 0) + resultDirect, 0.4f, Vector3.down, out hit2, 20.0f, 1<<LayerMask.NameToLayer("Wall")))
                    {
                        resultPosition = flashTargetPoint_T.position + resultDirect;
                        break;
                    }
                }
            }
        }
        else
        {
            resultPosition = flashTargetPoint_T.position;
        }

        // Only X and Z come from the search; height is reset to the player's.
        resultPosition = new Vector3(resultPosition.x, playerPoint_T.position.y, resultPosition.z);

        return resultPosition;
    }

    public void BeginMoveSearch(PlayerCtrl pc)
    {
        moveSmart = true;
        // Trigger callbacks do nothing until moveSmart is set here.
        AiCollider.enabled = true;
        playerCtrl = pc;
        // A zero counter makes the first Update choose a random direction at once.
        randomMoveTimeCounter = 0.0f;
    }

    void OnTriggerEnter(Collider other)
    {
        if (moveSmart)
        {
            if (other.tag == "Wall" || other.tag == "BoundWall")
            {
                triggerWallCount++;
                if (!inSmartMove)
                {
                    List<int> tempDirList = new List<int>();
                    inSmartMove = true;
                    RaycastHit hit;
                    // A direction counts as open when no wall lies within smartAiDistance along
                    // it.
                    if(!Physics.Raycast(transform.position, (AiPointRight_T.position - transform.position).normalized, out hit, smartAiDistance, 1<<LayerMask.NameToLayer("Wall")))
                    {
                        tempDirList.Add(1);
                    }
                    if (!Physics.Raycast(transform.position, (AiPointLeft_T.position - transform.position).normalized, out hit, smartAiDistance, 1 << LayerMask.NameToLayer("Wall")))
                    {
                        tempDirList.Add(2);
                    }
                    switch (tempDirList.Count)
                    {
                        // Both sides blocked, so the object backs away from the flash target.
                        case 0:
                            tempDirType = 3;
                            break;
                        case 1:
                            tempDirType = tempDirList[0];
                            break;
                        case 2:
                            // The integer Range excludes its upper bound, so this yields index 0
                            // or 1.
                            int randomIndex = UnityEngine.Random.Range(0, tempDirList.Count);
                            tempDirType = tempDirList[randomIndex];
                            break;
                        default:
                            DebugGame.LogError("随机方向不正常，请检查");
                            break;
                    }
                }
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
        if (moveSmart)
        {
            if (other.tag == "Wall" || other.tag == "BoundWall")
            {
                triggerWallCount--;
                if (triggerWallCount <= 0)
                {
                    // Clamped so an exit without a matching counted enter cannot leave the count
                    // negative.
                    triggerWallCount = 0;
                    inSmartMove = false;
                }
            }
        }
    }
}
