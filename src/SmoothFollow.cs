/*
 * LateUpdate calls UpdateCamera each frame once target is set. The goal is the anchor's position
 * when one is set; otherwise it is a point behind and above the target, taken from the current
 * view. The camera is lerped from the position saved by CheckAnchorPoint toward that goal as blend
 * rises in unscaled time.
 */
using UnityEngine;
using System;

/// <summary>The level camera: follows the target from the named view, or looks from a special area's anchor.</summary>
public class SmoothFollow : MonoBehaviour
{
    [Serializable]
    public class View
    {
        public string name;
        public float distance;
        public float height;
        public bool firstPerson;
    }

    public Transform target;
    public string cameraName = "Camera1";
    public bool isFirstPerson;
    public View[] views =
    {
        new View { name = "Camera1", distance = 10, height = 4 },
        new View { name = "Camera2", distance = 16, height = 8 },
        new View { name = "Camera3", height = 2, firstPerson = true }
    };
    public Transform anchor;
    public float blendTime = 0.5f;
    public float blend = 1;
    Vector3 from;

    public void ChangeCameraByName(string cameraName)
    {
        View view = Array.Find(views, v => v.name == cameraName);
        this.cameraName = cameraName;
        isFirstPerson = view.firstPerson;
    }

    /// <summary>Starts a move from where the camera is now to its next place.</summary>
    public void CheckAnchorPoint()
    {
        from = transform.position;
        blend = 0;
    }

    public void SetCameraTransformParent(Transform parent, bool withoutTween, float duration)
    {
        anchor = parent;
        blendTime = duration;
        if (withoutTween)
        {
            blend = 1;
        }
    }

    public void UpdateCamera(bool ignoreTimeDeltaTime)
    {
        // With blendTime 0.5 at 60 unscaled frames a second, blend grows by about 0.033 a frame
        // and reaches 1 after 30 frames. Setting ignoreTimeDeltaTime, or a blendTime of 0 or less,
        // jumps straight to the goal.
        blend = ignoreTimeDeltaTime || blendTime <= 0 ? 1 : Math.Min(1f, blend + Time.unscaledDeltaTime / blendTime);
        View view = Array.Find(views, v => v.name == cameraName);
        Vector3 goal;
        if (anchor != null)
        {
            goal = anchor.position;
        }
        else
        {
            // For Camera1 this is 10 units behind the target along its forward axis and 4 units up
            // in world space.
            goal = target.position - target.forward * view.distance + new Vector3(0, view.height, 0);
        }
        transform.position = Vector3.Lerp(from, goal, blend);
        if (view.firstPerson && anchor == null)
        {
            transform.rotation = target.rotation;
        }
        else
        {
            transform.LookAt(target);
        }
    }

    void LateUpdate()
    {
        if (target != null)
        {
            UpdateCamera(false);
        }
    }
}
