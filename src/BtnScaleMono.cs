/*
 * Plays a press bounce with DOTween: scale to 0.8 in 0.05 s, then 1.2 in 0.05 s, then back to 1.0
 * in 0.1 s, each step started from the previous tween's callback.
 */
using UnityEngine;
using DG.Tweening;

public class BtnScaleMono : MonoBehaviour
{

    Tween restoreTween;
    Tween shrinkTween;
    Tween growTween;
    public void PlayScaleAnim()
    {
        shrinkTween = transform.DOScale(0.8f, 0.05f);
        shrinkTween.PlayForward();
        shrinkTween.onStepComplete += Up;
    }

    void Up()
    {
        growTween = transform.DOScale(1.2f, 0.05f);
        growTween.PlayForward();
        growTween.onComplete += Down;
    }

    void Down()
    {
        restoreTween = transform.DOScale(1.0f, 0.1f);
        restoreTween.PlayForward();
    }
}
