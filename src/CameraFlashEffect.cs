/*
 * Flashes one of several transforms at random moments: all start at zero scale, then every min to
 * max seconds a random one faces the main camera and scales up to nine and back in 0.2 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFlashEffect : MonoBehaviour
{
    public Transform[] effects;

    public float min = 1f;
    public float max = 5f;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].localScale = Vector3.zero;
        }
        Invoke("ChooseShow", Random.Range(min,max));
    }

    void ChooseShow()
    {
        ShowEffect(effects[Random.Range(0, effects.Length)]);
        Invoke("ChooseShow", Random.Range(min, max));
    }

    [ContextMenu("Test")]
    void ShowEffect(Transform target)
    {
        // A target that is still tweening is skipped rather than restarted.
        if (!DOTween.IsTweening(target))
        {
            target.localScale = Vector3.zero;
            target.LookAt(Camera.main.transform);
            target.DOScale(Vector3.one * 9f, 0.1f).SetEase(Ease.InOutSine).SetLoops(2, LoopType.Yoyo);
        }
    }

}
