/*
 * Serializable snapshot of a transform's world position and rotation, stored as Euler angles.
 * SaveInfo captures it and LoadInfo restores it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TransformInfo
{
	public Vector3 position;
	public Vector3 rotation;


	public void SaveInfo(Transform targetTransform)
	{
		position=targetTransform.position;

		rotation=targetTransform.rotation.eulerAngles;

	}

	public void LoadInfo(Transform targetTransform)
	{
		targetTransform.position=position;
		targetTransform.rotation=Quaternion.Euler(rotation);
	}
}
