/*
 * DoFade creates a fresh object holding this component and a transparent black Image, so each call
 * runs its own fade. Update drives the alpha, fires the message only once through the sent flag,
 * and destroys the object when the fade is done.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Black overlay that fades in and out (unscaled); at its middle it sends methodName to the target.</summary>
public class FadeEffect : MonoBehaviour
{
    public float duration;
    public float delay;
    public GameObject target;
    public string methodName;
    public float passed;
    public bool sent;
    public Image mask;

    public static void DoFade(float duration = 1, GameObject target = null, string methodName = null, float delay = 0)
    {
        GameObject obj = new GameObject("FadeEffect");
        FadeEffect fade = obj.AddComponent<FadeEffect>();
        fade.duration = duration;
        fade.target = target;
        fade.methodName = methodName;
        fade.delay = delay;
        fade.mask = obj.AddComponent<Image>();
        fade.mask.color = new Color(0, 0, 0, 0);
    }

    void Update()
    {
        passed += Time.unscaledDeltaTime;
        float k = System.Math.Max(0f, (passed - delay) / duration);
        // Alpha is 0 when k is 0 or 1 and peaks at 1 when k is 0.5. With duration 2 and delay 1,
        // passed 2 gives k 0.5, a fully black screen and the message.
        mask.color = new Color(0, 0, 0, System.Math.Max(0f, 1f - System.Math.Abs(k * 2 - 1)));
        if (!sent && k >= 0.5f)
        {
            sent = true;
            if (target != null && !string.IsNullOrEmpty(methodName))
            {
                target.SendMessage(methodName);
            }
        }
        if (k >= 1)
        {
            Destroy(gameObject);
        }
    }
}
