using DG.Tweening;
using UnityEngine;

/// <summary>
/// A named UI part. ShowTween and HideTween scale every part of a name in or out; SetTweenTarget
/// and SetTweenHide show or hide them at once.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;

    public float duration = 0.3f;

    public static void ShowTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == name)
            {
                tween.transform.DOKill();
                tween.gameObject.SetActive(true);
                tween.transform.DOScale(Vector3.one, tween.duration);
            }
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == name)
            {
                UITween hidden = tween;
                tween.transform.DOKill();
                tween.transform.DOScale(Vector3.zero, tween.duration).OnComplete(() => hidden.gameObject.SetActive(false));
            }
        }
    }

    public static void SetTweenTarget(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == name)
            {
                tween.transform.DOKill();
                tween.transform.localScale = Vector3.one;
                tween.gameObject.SetActive(true);
            }
        }
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == name)
            {
                tween.transform.DOKill();
                tween.transform.localScale = Vector3.zero;
                tween.gameObject.SetActive(false);
            }
        }
    }
}
