using UnityEngine;

/// <summary>Whether the player may drive this vehicle; a change is passed to its RCCCarControllerV2.</summary>
public class VehicleController : MonoBehaviour
{
    public bool isCanUse = true;
    bool wasCanUse = true;

    void Update()
    {
        if (isCanUse != wasCanUse)
        {
            wasCanUse = isCanUse;
            GetComponent<RCCCarControllerV2>().canControl = isCanUse;
        }
    }
}
