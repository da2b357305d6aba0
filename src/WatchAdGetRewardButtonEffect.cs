/*
 * Awake keeps the starting scale for Update to multiply.
 */
using UnityEngine;

/// <summary>Pulses the button's scale by animteValue while IsAnimate (unscaled time).</summary>
public class WatchAdGetRewardButtonEffect : MonoBehaviour
{
    public bool IsAnimate = true;
    public float animteValue = 0.1f;
    public float speed = 4f;
    Vector3 normalScale;
    float passed;

    void Awake()
    {
        normalScale = transform.localScale;
    }

    void Update()
    {
        passed += Time.unscaledDeltaTime;
        // With animteValue 0.1 the scale swings between 0.9 and 1.1 of normal; speed 4 gives a
        // period of about 1.57 seconds.
        float k = IsAnimate ? 1 + animteValue * (float)System.Math.Sin(passed * speed) : 1;
        transform.localScale = normalScale * k;
    }
}
