/*
 * Uses the attached SphereCollider as a skill-range search sphere and reports, through
 * onTriggerCollis, the position of the first enemy that enters it. BeginSearch must run first to
 * set fromPC and the radius; a hit turns the sphere off, so one target is reported per search.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillAimShow : MonoBehaviour
{
    public PlayerCtrl fromPC;

    public List<Transform> needChangeColorImageList;

    public Action<Vector3> onTriggerCollis;

    bool _isTrigger = false;

    /// <summary>
    /// Tints each non-null listed sprite with the cancel colour or with white.
    /// </summary>
    public void SetShowColor(bool inCancel)
    {
        for (int i = 0; i < needChangeColorImageList.Count; i++)
        {
            if (needChangeColorImageList[i] != null)
                needChangeColorImageList[i].GetComponent<SpriteRenderer>().color = inCancel ? BaseMgrSingleton<MgrTeam>.Instance.HexToColor("FF5858FF") : Color.white;
        }
    }

    public void BeginSearch(PlayerCtrl from, float _skillRange)
    {
        fromPC = from;
        SphereCollider sphere = GetComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.enabled = true;
        sphere.radius = _skillRange;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != null)
        {
            _isTrigger = true;
            if (other.tag == "Player")
            {
                PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
                // Targets must be on a side other than the local player's, alive and visible.
                if (pc != null && pc.SideID != PlayerCtrl.LocalPlayerInstance.SideID && pc.Health > 0 && !pc.IsInvisible)
                {
                    // Area 0 matches any caster; otherwise the target's area must equal the
                    // caster's.
                    if (pc.AreaNumber == 0 || pc.AreaNumber == fromPC.AreaNumber)
                    {
                        SphereCollider sphere = GetComponent<SphereCollider>();
                        sphere.enabled = false;
                        sphere.isTrigger = false;
                        if (onTriggerCollis != null)
                        {
                            onTriggerCollis.Invoke(pc.transform.position);
                        }
                    }
                }
            }
        }
    }

    void OnDisable()
    {
        // The reset to radius 0.5 happens only if anything entered since the last disable.
        if (_isTrigger)
        {
            _isTrigger = false;
            SphereCollider sphere = GetComponent<SphereCollider>();
            sphere.isTrigger = false;
            sphere.enabled = false;
            sphere.radius = 0.5f;
        }
        SetShowColor(false);
    }
}
