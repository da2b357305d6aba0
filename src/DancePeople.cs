/*
 * Walks a character along waypoint transforms, either getting on or getting off. Each frame it
 * turns toward the current point, moves forward at walkForwardSpeed and steps its height toward
 * the ground found through SetGroundPosition. WalkToTarget sets the path, direction and starting
 * point, and can start the walk. Update advances nowPoint as points are reached. After the last
 * point, FinishWalkToTarget tweens onto it, plays the stand animation and posts FreshGoodCount.
 * SkipWalk jumps straight to that finish. Get-on and get-off sounds play near the path's end or
 * start.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class DancePeople : MonoBehaviour
{
	public Transform[] walkPoints;
	public int nowPoint;
    
	public bool walkToTarget;
	public bool disableObjectWhenFinishGetOn;
    
	public LayerMask groundLayer;
    public int groundDetectOffset = 1;

	public float walkTime;
	public float walkForwardSpeed = 1;
	public float walkUpSpeed = 0.5f;
    
	public float detectAdvanceTime = 0.5f;
    
	public Vector3 newTargetPosition;
	public Vector3 forwardTargetPoisiton;
	public Vector3 currentDistanceVector;
	public Vector3 normalScaleValue;
    public bool inGetOnState = true;

	public Collider rayCastCollider;

	void Start ()
	{
		normalScaleValue = transform.localScale;
		PlayStand ();
	}

	/// <summary>
	/// Adds horizontal distances (y ignored): from the character to walkPoints[nowPoint], then
	/// between each later pair, divided by the speed. For example, segments of 3 and 4 units at
	/// speed 1 give 7 s. The result is also kept in walkTime.
	/// </summary>
	public float CaculateWalkTime ()
	{
		float totalDistance = 0;
		Vector3 nowActionDistance = Vector3.zero;
		for (int i = nowPoint; i < walkPoints.Length; i++) {
			if (i == nowPoint) {
				nowActionDistance = walkPoints [i].position - transform.position;
			} else {
				nowActionDistance = walkPoints [i].position - walkPoints [i - 1].position;
			}
			nowActionDistance.y = 0;
			totalDistance += nowActionDistance.magnitude;
		}
		walkTime = totalDistance / walkForwardSpeed;
		return walkTime;
	}

	public void WalkToTarget (Transform[] points, bool isGetIn,bool startWalk)
	{
		walkPoints = points;
		if (isGetIn) { //in get on state
			//if dancePeople in last half then direct walk
			if (walkPoints [walkPoints.Length - 1].InverseTransformPoint (transform.position).x > 0) {
				// This branch runs when the character lies on the positive local-x side of the
				// last waypoint. It keeps its position and starts from the index in
				// busRoadInfo.inverseGetInPointCount. The other branch places it on the first
				// point, drops it to the ground and walks the whole path.
				nowPoint = CarParkGameRule.instanse.busRoadInfo.inverseGetInPointCount;	
			}
            else
            {
                nowPoint = 0;
                transform.position = new Vector3(walkPoints[0].position.x, transform.position.y, walkPoints[0].position.z);
                transform.position = GetGroundPosition(transform.position);
                // inGetOnState still holds the previous walk's direction here, because it is only
                // updated below. So the rotation snaps to the first point only after a get-off
                // walk; the default true means a first walk never snaps.
                if (!inGetOnState)
                    transform.rotation = walkPoints[nowPoint].rotation;
            }
		} else {//get off state
			nowPoint = 0;
			transform.position = new Vector3 (walkPoints [0].position.x, transform.position.y, walkPoints [0].position.z);
			transform.position = GetGroundPosition (transform.position);
			if (!inGetOnState)
				transform.rotation = walkPoints [nowPoint].rotation;
		}
		inGetOnState = isGetIn;
		CaculateWalkTime ();
		if (startWalk) {
			StartWalkToTarget ();
		}
	}

    public void SkipWalk()
    {
        Debug.Log(gameObject.name + "Skip walk : " + walkToTarget + " in Get On State " + inGetOnState + " -> Time : " + Time.time);
        if (walkToTarget)
        {
            // Finishes in 0.1 s with an instant stand pose, instead of the 0.5 s cross-fade used
            // when a walk ends normally.
            FinishWalkToTarget(0.1f,true);
        }
    }

	public void StartWalkToTarget ()
	{
		walkToTarget = true;
		PlayWalk ();
		gameObject.SetActive (true);
		// A character that was not deactivated at the end of getting on was shrunk to 1%, so its
		// scale is restored here.
		if (!disableObjectWhenFinishGetOn)
			transform.localScale = normalScaleValue;
	}

	[ContextMenu("PlayWalk")]
	public void PlayWalk(){
		GetComponent<Animator> ().CrossFade ("IdleWalk", 0.1f);
	}

	void FinishWalkToTarget (float crossFadeTime,bool withoutTween)
	{
		walkToTarget = false;
		// Getting on hides the character, either by deactivating it or by shrinking it to 1% of
		// its normal scale.
		if (inGetOnState) {
			if (disableObjectWhenFinishGetOn)
				gameObject.SetActive (false);
			else
				transform.localScale = normalScaleValue * 0.01f;
		}
		newTargetPosition = GetGroundPosition (walkPoints [walkPoints.Length - 1].position);
		// Both branches tween position and rotation onto the last waypoint with SetUpdate(true),
		// so the tweens ignore Time.timeScale. They differ only in the animation: an instant stand
		// versus a cross-fade of crossFadeTime.
		if (withoutTween) {
			transform.DOMove (newTargetPosition, crossFadeTime)
                .SetUpdate (true);
			transform.DORotate (walkPoints [walkPoints.Length - 1].rotation.eulerAngles, crossFadeTime, RotateMode.Fast)
                .SetUpdate (true);
            PlayStand();
		} else {
			transform.DOMove (newTargetPosition, crossFadeTime)
                .SetUpdate (true);
			transform.DORotate (walkPoints [walkPoints.Length - 1].rotation.eulerAngles, crossFadeTime, RotateMode.Fast)
                .SetUpdate (true);
			PlayStand (crossFadeTime);
		}
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshGoodCount");
	}

	void PlayStand (float crossFadeTime)
	{
		GetComponent<Animator> ().CrossFade ("IdleStand", crossFadeTime);
	}

	[ContextMenu("PlayStand")]
	void PlayStand ()
	{
		GetComponent<Animator> ().Play ("IdleStand");
	}

    private void SetSpeed()
    {
        GetComponent<Animator>().speed = 1f;
    }


	void Update ()
	{
		if (walkToTarget) {
			// Pointing forward at the target only serves to read its yaw. The old rotation is then
			// restored and turned toward that yaw at up to 300 degrees a second, which drops pitch
			// and smooths turning.
			Quaternion saveLocalRotation = transform.rotation;
			transform.forward = walkPoints [nowPoint].position - transform.position;
			Vector3 targerLocaleuler = new Vector3 (0, transform.eulerAngles.y, 0);
			transform.rotation = saveLocalRotation;
			transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler (targerLocaleuler),
                300 * Time.deltaTime);

			transform.Translate (0, 0, walkForwardSpeed * Time.deltaTime);
			currentDistanceVector = transform.position - walkPoints [nowPoint].position;
			currentDistanceVector.y = 0;
			// Far from the waypoint, the target height is the higher of the ground underfoot and
			// the ground detectAdvanceTime seconds ahead, so climbing starts before a slope. Near
			// it, the ground under the waypoint is used.
			if (currentDistanceVector.magnitude > walkForwardSpeed * detectAdvanceTime) {
                newTargetPosition = GetGroundPosition (transform.position);
                forwardTargetPoisiton = GetGroundPosition(transform.position + transform.forward * walkForwardSpeed * detectAdvanceTime);
                if (forwardTargetPoisiton.y > newTargetPosition.y)
                {
                    newTargetPosition.y = forwardTargetPoisiton.y;
                }
			} else {
                newTargetPosition = GetGroundPosition(walkPoints[nowPoint].position);
			}
			// The dead band of walkUpSpeed × 0.05 keeps the height from jittering. With
			// walkUpSpeed 0.5 the band is ±0.025 units and each step is 0.5 units a second.
			if (transform.position.y > newTargetPosition.y + walkUpSpeed * 0.05f) {
				transform.Translate(0, -walkUpSpeed * Time.deltaTime, 0);
			} else if (transform.position.y < newTargetPosition.y - walkUpSpeed * 0.05f) {
                transform.Translate(0, walkUpSpeed * Time.deltaTime, 0);
			}
            if (inGetOnState)
            {
                // Get-on sounds play while on the last segment within getOnDistanceOffset of the
                // end. Get-off sounds play while heading to point 1 once the character is at least
                // getOffDistanceOffset from point 0.
                if (nowPoint == walkPoints.Length - 1 && currentDistanceVector.magnitude <= SoundsStmosphere.Instance.getOnDistanceOffset)
                {
                    SoundsStmosphere.Instance.PlayRandomGetOnSounds();
                }
            }
            else
            {
                if (nowPoint == 1)
                {
                    Vector3 movedDistanceVector = transform.position - walkPoints[nowPoint - 1].position;
                    movedDistanceVector.y = 0;
                    if (movedDistanceVector.magnitude >= SoundsStmosphere.Instance.getOffDistanceOffset)
                    {
                        SoundsStmosphere.Instance.PlayRandomGetOffSounds();
                    }
                }
            }
			// A point counts as reached within 0.3 units horizontally. Reaching past the last one
			// finishes with a 0.5 s cross-fade; otherwise, when getting on, the next point picks
			// the uphill or normal walk.
			if (currentDistanceVector.magnitude < 0.3f) {
				nowPoint++;
				if (nowPoint == walkPoints.Length) {
					FinishWalkToTarget (0.5f,false);
				}
                else if (inGetOnState)
                {
                    CheckUpHillState();
                }
			}
		}
	}

    private void CheckUpHillState()
    {
        // A waypoint whose name contains "UphillWalk" switches to the Animator state of that name.
        if (walkPoints[nowPoint].name.Contains("UphillWalk"))
        {
            GetComponent<Animator>().CrossFade("UphillWalk",0.5f);
        }
        else
        {
            PlayWalk();
        }

    }
    public Vector3 GetGroundPosition(Vector3 sourcePosition)
    {
        return  SetGroundPosition.GetGroundPosition(sourcePosition, groundDetectOffset, groundLayer);
    }
    /// <summary>
    /// HasGetOn is true for a non-empty path whenever the character is idle or is getting off.
    /// HasGetOff is true only when it is idle after a get-off. Both are false for an empty path.
    /// </summary>
    public bool HasGetOn()
    {
        if (walkPoints.Length > 0)
        {
            if (!walkToTarget || !inGetOnState)
                return true;
        }
        return false;
    }

    public bool HasGetOff()
    {
        if (walkPoints.Length > 0)
        {
            if (!walkToTarget)
                if (!inGetOnState)
                    return  true;
        }
        return false;
    }
}
