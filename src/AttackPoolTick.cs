/*
 * Returns a pooled attack object to WeaponPool. Calling DestorySelf with no positive time recycles
 * the object at once. With a positive delay it only sets the timer, which Update counts down once
 * Born has marked the object live. If no delay is set, the timer defaults to 360000 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class AttackPoolTick : MonoBehaviour
{
    public AttackPoolType selfType;

    bool isliving = false;
    float destroyTime = 360000;
    public void DestorySelf(float s = 0)
    {
        if (s <= 0f)
        {
            isliving = false;
            WeaponPool.instance.RecycleAttackGO(selfType, transform);
        }
        else
        {
            destroyTime = s;
        }
    }
    public void Born()
    {
        isliving = true;
    }

    void Update()
    {
        if (isliving)
        {
            destroyTime -= Time.deltaTime;
            if (destroyTime < 0f)
            {
                isliving = false;
                WeaponPool.instance.RecycleAttackGO(selfType, transform);
            }

        }
    }
}
