using UnityEngine;

/// <summary>Traffic around the player's bus; the stand-in world has no other traffic.</summary>
public class TrafficCtrlCenter : MonoBehaviour
{
    public Transform playerTarget;
}
