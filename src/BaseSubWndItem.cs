/*
 * Wraps one window GameObject and its T component, and Init must run before Show, Hide or Discard.
 * If T is missing, an error is logged and mono stays null while baseWnd is still kept.
 */
using UnityEngine;

public abstract class BaseSubWndItem<T> where T : BaseMono
{
    public GameObject baseWnd;
    public T mono;

    public virtual void Init(GameObject _baseWnd)
    {
        baseWnd = _baseWnd;
        mono = baseWnd.GetComponent<T>();

        if (mono == null)
        {
            DebugGame.LogError(_baseWnd.name + " mono  connot find");
            return;
        }
    }

    public virtual void Show()
    {
        baseWnd.SetActive(true);
    }

    public virtual void Hide()
    {
        baseWnd.SetActive(false);
    }

    public virtual void Discard()
    {
        GameObject.Destroy(baseWnd);
    }
}
