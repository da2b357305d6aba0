/*
 * Each static method visits every UITween, inactive ones included, whose tweenName matches, and
 * first kills DOTween work whose target or id is that component. ShowTween and SetTweenHide switch
 * the object at once. HideTween schedules the switch-off after hideDelay in unscaled time, with
 * the component as the call's id.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>Names a UI object so scripts can show and hide every object of that name.</summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float hideDelay = 0.3f;

    public static void ShowTween(string tweenName)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == tweenName)
            {
                // This kill cancels a pending HideTween call, so showing right after hiding leaves
                // the object visible.
                DOTween.Kill(tween);
                tween.gameObject.SetActive(true);
            }
        }
    }

    public static void HideTween(string tweenName)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == tweenName)
            {
                UITween target = tween;
                DOTween.Kill(target);
                DOVirtual.DelayedCall(target.hideDelay, () =>
                {
                    if (target)
                    {
                        target.gameObject.SetActive(false);
                    }
                }, true).SetId(target);
            }
        }
    }

    public static void SetTweenHide(string tweenName)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>(true))
        {
            if (tween.tweenName == tweenName)
            {
                DOTween.Kill(tween);
                tween.gameObject.SetActive(false);
            }
        }
    }
}
