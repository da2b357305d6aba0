/*
 * Init stores the two states and sets the gauge's maximum mark to full. Each Update feeds the
 * gauge the bus speed divided by maxspeed, scaled by speedScale and capped at 1.
 */
using UnityEngine;

/// <summary>The bus dashboard: engine rpm gauge from the bus's speed and the first-person view.</summary>
public class VehicleDetailControl : MonoBehaviour
{
    public float speedScale = 1f;
    public ImageSlot engineRmpSlot;
    public float vehicleSteeringWheelMoveSpeed;
    public GameObject firstPersonView;
    public HeadlightState headlight;
    public WarningFlag warning;

    public void Init(HeadlightState headlight, WarningFlag warning)
    {
        this.headlight = headlight;
        this.warning = warning;
        engineRmpSlot.Init(1, 1);
    }

    public void ToggleFirstCameraView(bool isFirstPerson)
    {
        if (firstPersonView != null)
        {
            firstPersonView.SetActive(isFirstPerson);
        }
    }

    void Update()
    {
        RCCCarControllerV2 car = CarParkGameRule.instanse.userCar;
        // A speed of 60 against a maxspeed of 120 gives 0.5; ImageSlot then moves its fill there
        // gradually.
        engineRmpSlot.FreshInfo(System.Math.Min(1f, car.speed * speedScale / car.maxspeed));
    }
}
