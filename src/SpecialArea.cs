using UnityEngine;

/// <summary>A view point the camera looks from when the bus stops near it.</summary>
public class SpecialArea : MonoBehaviour
{
    void Start()
    {
        CarParkGameRule.instanse.AddSpecialView(this);
    }
}
