using UnityEngine;
using UnityEngine.UI;

/// <summary>A bar: slot fills to value/maxValue, at most maxDelataSpeed per frame; maxMark shows the top.</summary>
public class ImageSlot : MonoBehaviour
{
    public Image slot;
    public Image maxMark;
    public float maxDelataSpeed = 1f;
    public float maxValue = 1f;
    public float targetFill;
    public float fill;

    public void Init(float maxValue, float value)
    {
        this.maxValue = maxValue;
        if (maxMark != null)
        {
            maxMark.fillAmount = value / maxValue;
        }
    }

    public void FreshInfo(float value)
    {
        targetFill = value / maxValue;
    }

    void Update()
    {
        fill += System.Math.Max(-maxDelataSpeed, System.Math.Min(maxDelataSpeed, targetFill - fill));
        slot.fillAmount = fill;
    }
}
