using UnityEngine;

/// <summary>Drops a point onto the ground below it; keeps the point when nothing is hit.</summary>
public static class SetGroundPosition
{
    public static Vector3 GetGroundPosition(Vector3 source, int offset, int layerMask)
    {
        RaycastHit hit;
        if (Physics.Raycast(source + new Vector3(0, offset, 0), Vector3.down, out hit, offset * 2 + 10, layerMask))
        {
            return hit.point;
        }
        return source;
    }
}
