using System;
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
        Each(name, tween =>
        {
            tween.gameObject.SetActive(true);
            tween.transform.DOScale(Vector3.one, tween.duration);
        });
    }

    public static void HideTween(string name)
    {
        Each(name, tween => tween.transform.DOScale(Vector3.zero, tween.duration).OnComplete(() => tween.gameObject.SetActive(false)));
    }

    public static void SetTweenTarget(string name)
    {
        Each(name, tween =>
        {
            tween.transform.localScale = Vector3.one;
            tween.gameObject.SetActive(true);
        });
    }

    public static void SetTweenHide(string name)
    {
        Each(name, tween =>
        {
            tween.transform.localScale = Vector3.zero;
            tween.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Stops what the parts of that name were doing, then does the action on each.
    /// </summary>
    private static void Each(string name, Action<UITween> action)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == name)
            {
                tween.transform.DOKill();
                action(tween);
            }
        }
    }
}
