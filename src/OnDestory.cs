/*
 * Floats this object up to local Y 2 over _destoryTime seconds each time it is enabled, then hands
 * it to BuildingPoolTick.DestorySelf; disabling it kills a tween that is still running.
 */
using DG.Tweening;
using UnityEngine;

public class OnDestory : MonoBehaviour
{
    public float _destoryTime;
    public TextMesh text;
    private Tweener tweener;

    // Use this for initialization
    void Start()
    {
        // A TextMesh font size of 0 uses the font's own size.
        text.fontSize = 0;
        text.fontStyle = FontStyle.Normal;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnEnable()
    {
        tweener = transform.DOLocalMoveY(2, _destoryTime)
           .SetEase(Ease.Linear)
           .OnComplete(delegate { GetComponent<BuildingPoolTick>().DestorySelf(); });

    }
    public void OnDisable()
    {
        if (tweener.IsPlaying())
        {
            tweener.Kill();
        }
    }
}
