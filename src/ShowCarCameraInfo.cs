/*
 * Each frame eases the main camera's local z toward cameraDistance and the target's local y toward
 * cameraTargetHight, with only those axes changing. The target defaults to the camera's parent.
 */
using UnityEngine;
using ExtensityMethodLibrary;
using DG.Tweening;
using PromotSystemLibrary;
using UnityEngine.UI;
using UnityEngine.XR;
using UnityEngine.AI;
using System.Security.Policy;

public class ShowCarCameraInfo : MonoBehaviour
{

    public GameObject cameraTarget;
    public float cameraTargetHight;
    public float cameraDistance;
    // Start is called before the first frame update
    void Start()
    {
        if(cameraTarget == null)
        {
            // When no target is assigned, the main camera must have a parent or this lookup fails.
            cameraTarget = Camera.main.transform.parent.gameObject;
        }
    }

    private void OnEnable()
    {
     
    }

    /// <summary>
    /// Run from the inspector menu to store the camera's current z, so Update holds the camera
    /// there.
    /// </summary>
    [ContextMenu("GetCameraDistance")]
    void GetCameraDistance()
    {
        cameraDistance = Camera.main.transform.localPosition.z;
    }
    void Update()
    {
        if(Camera.main.transform.localPosition.z != cameraDistance)
        {
            // Lerp by Time.deltaTime closes that fraction of the gap each frame. At 60 fps, a gap
            // of 6 shrinks by 0.1, so the value nears the goal but seldom equals it.
            Camera.main.transform.localPosition = Vector3.Lerp(Camera.main.transform.localPosition,new Vector3(Camera.main.transform.localPosition.x,
                Camera.main.transform.localPosition.y,cameraDistance),Time.deltaTime);
        }
        if(cameraTarget.transform.localPosition.y != cameraTargetHight)
        {
            cameraTarget.transform.localPosition = Vector3.Lerp(cameraTarget.transform.localPosition,new Vector3(cameraTarget.transform.localPosition.x,
                cameraTargetHight,cameraTarget.transform.localPosition.z),Time.deltaTime);
        }
    }
}
