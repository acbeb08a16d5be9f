/*
 * Lets a player inside this trigger get in or out of the linked car. It fades first, then posts
 * RideCar or UnRideCar with itself under the "RideCar" key. Any collider entering sets havePeople
 * and any collider leaving clears it, so with two colliders inside, the first exit clears it.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;
public class RideTriger : MonoBehaviour
{
    public GameObject car;
    public bool havePeople;
    void Start()
    {

    }

    void Update()
    {
        // With someone inside the trigger, V gets in and C gets out. Each fades first, then calls
        // the named method.
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1, gameObject, "DoRide");
            MasterAudio.PlaySound("Ride");
        }
        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide");
            MasterAudio.PlaySound("Ride");
        }
    }

    void DoUnRide()
    {
        Hashtable parameters = new Hashtable();
        parameters.Add("RideCar", this);
        if (car.GetComponent<VehicleController>())
        {
            car.GetComponent<VehicleController>().isCanUse = false;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", parameters);
    }
    void DoRide()
    {
        // Getting in needs a VehicleController on car, while getting out first checks that one is
        // there.
        car.GetComponent<VehicleController>().isCanUse = true;
        Hashtable parameters = new Hashtable();
        parameters.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", parameters);
    }

    void OnTriggerEnter(Collider other)
    {
        havePeople = true;
    }
    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
