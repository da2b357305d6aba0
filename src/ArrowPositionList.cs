using UnityEngine;

/// <summary>On the bus: where the arrow sits for each camera (children named as the cameras).</summary>
public class ArrowPositionList : MonoBehaviour
{
    public Transform[] positions;

    public void CheckArrowPosiitonList(ParkingLotArrow arrow, string cameraName)
    {
        for (int i = 0; i < positions.Length; i++)
        {
            if (arrow != null && positions[i].name == cameraName)
            {
                arrow.transform.parent = positions[i];
                arrow.transform.localPosition = Vector3.zero;
            }
        }
    }
}
