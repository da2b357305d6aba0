/*
 * Lets the player get into or out of a car with keys. V rides only while havePeople is set. C
 * leaves at any time. Each key starts a fade that names DoRide or DoUnRide. Those methods toggle
 * the car's VehicleController.isCanUse and post RideCar or UnRideCar with this trigger under the
 * "RideCar" key.
 */
using UnityEngine;
using System.Collections;

public class GoUpTriger : MonoBehaviour {

	public GameObject car;

	public bool havePeople=false;

	void Start () {
	
	}
	
	void Update () {

		// Riding needs the player in the door's trigger zone.
		if (havePeople && Input.GetKeyDown(KeyCode.V))
		{
			FadeEffect.DoFade(1f,this.gameObject,"DoRide",0f);
			MasterAudio.PlaySound("Ride",1);
		}
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			FadeEffect.DoFade(1f,this.gameObject,"DoUnRide",0f);	
			MasterAudio.PlaySound("Ride",1);
		}
	}

	void DoUnRide()
	{
		Hashtable data=new Hashtable();
		data.Add("RideCar",this);
		car.GetComponent<VehicleController> ().isCanUse = false;
		NotificationCenter.DefaultCenter.PostNotification(this,"UnRideCar",data);
	}

	void DoRide()
	{
		car.GetComponent<VehicleController> ().isCanUse = true;

		Hashtable data=new Hashtable();
		data.Add("RideCar",this);
		NotificationCenter.DefaultCenter.PostNotification(this,"RideCar",data);
	}

	/// <summary>
	/// Any collider entering counts as a person, and any collider leaving clears the flag.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		this.havePeople=true;
	}

	void OnTriggerExit(Collider other)
	{
		this.havePeople=false;
	}

}
