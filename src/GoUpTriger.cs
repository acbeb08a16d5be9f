using UnityEngine;
using System.Collections;

/// <summary>
/// Boarding trigger. While havePeople (any collider inside the trigger) is set, V rides the car and
/// C gets off, each after a one-second fade.
/// </summary>
public class GoUpTriger : MonoBehaviour {
	public GameObject car;
	public bool havePeople;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(havePeople && Input.GetKeyDown(KeyCode.V))
		{
			FadeEffect.DoFade(1f,this.gameObject,"DoRide",0);
			MasterAudio.PlaySound("Ride", 1);
		}
		if(havePeople && Input.GetKeyDown(KeyCode.C))
		{
			FadeEffect.DoFade(1f,this.gameObject,"DoUnRide",0);
			MasterAudio.PlaySound("Ride", 1);
		}
		
	}
	void DoUnRide()
	{
		Hashtable dic=new Hashtable();
		dic.Add("RideCar",this);
		// The car is disabled before the notification is posted. In DoRide it is enabled first.
		car.GetComponent<VehicleController>().isCanUse=false;
		NotificationCenter.DefaultCenter.PostNotification(this,"UnRideCar",dic);
	}
	void DoRide()
	{
		car.GetComponent<VehicleController>().isCanUse=true;
		Hashtable dic=new Hashtable();
		dic.Add("RideCar",this);
		NotificationCenter.DefaultCenter.PostNotification(this,"RideCar",dic);
	}
	void OnTriggerEnter(Collider other) {
		havePeople=true;
	}
	void OnTriggerExit(Collider other) {
		havePeople=false;
	}
	
}
