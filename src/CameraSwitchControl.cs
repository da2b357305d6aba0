using UnityEngine;
using System.Collections.Generic;

/// <summary>Holds the show-room camera settings of the garage's cars (filled by Garage).</summary>
public class CameraSwitchControl : MonoBehaviour
{
    public List<ShowCarCameraInfo> carCameraList = new List<ShowCarCameraInfo>();
}
