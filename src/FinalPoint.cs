using UnityEngine;

/// <summary>The level's end: posts MissionComplete once the bus stands still on it.</summary>
public class FinalPoint : MonoBehaviour
{
    public Vector3 halfSize = new Vector3(4, 5, 8);
    public bool reached;

    void Update()
    {
        if (!reached && BusParkMission.BusStandsIn(transform, halfSize))
        {
            reached = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
    }
}
