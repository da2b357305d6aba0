/*
 * ParkingLotArrow calls IsParkAreaInParkingLot with the bus to learn whether the bus is inside
 * this lot.
 */
using UnityEngine;

/// <summary>A bus terminal: door trigger, entrance and exit, and the box it covers.</summary>
public class ParkingLot : MonoBehaviour
{
    public GameObject doorTrigger;
    public Transform entrance;
    public Transform exit;
    public Vector3 halfSize = new Vector3(15, 10, 15);

    public void ToggleDoorTrigger(bool enable)
    {
        if (doorTrigger != null)
        {
            doorTrigger.SetActive(enable);
        }
    }

    public bool IsParkAreaInParkingLot(Transform target)
    {
        return InBox(transform, halfSize, target.position);
    }

    public static bool InBox(Transform area, Vector3 halfSize, Vector3 position)
    {
        Vector3 local = area.InverseTransformPoint(position);
        // Only local x and z are tested, so height is ignored; with halfSize.x 15, a point 16
        // local units to the side is outside.
        return System.Math.Abs(local.x) <= halfSize.x && System.Math.Abs(local.z) <= halfSize.z;
    }
}
