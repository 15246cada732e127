using UnityEngine;
using DG.Tweening;

public class BtnScaleMono : MonoBehaviour
{

    Tween t2;
    Tween t;
    Tween t1;
    public void PlayScaleAnim()
    {
        t = transform.DOScale(0.8f, 0.05f);
        t.PlayForward();
        t.onStepComplete += Up;
    }

    void Up()
    {
        t1 = transform.DOScale(1.2f, 0.05f);
        t1.PlayForward();
        t1.onComplete += Down;
    }

    void Down()
    {
        t2 = transform.DOScale(1.0f, 0.1f);
        t2.PlayForward();
    }
}
