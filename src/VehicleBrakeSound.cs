/*
 * Plays a non-looping skid clip while the player's car has a skid volume above minSkdValue and
 * brake input is active.
 */
using UnityEngine;

public class VehicleBrakeSound : MonoBehaviour {

    public AudioSource skidSound;
    public float minSkdValue;
    public RCCCarControllerV2 targetcar;
	// Use this for initialization
	void Start () {
        skidSound.loop = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Binds lazily to CarParkGameRule's userCar and attaches to it at its local origin,
        // because the car may not exist when this component starts.
        if (targetcar == null)
        {
            targetcar = CarParkGameRule.instanse.userCar;
            this.transform.parent = targetcar.transform;
            this.transform.localPosition = Vector3.zero;
        }
        if (targetcar.SkidSoundVolume > minSkdValue && targetcar.brakeInput)
        {
            if (!skidSound.isPlaying)
            {
                skidSound.Play();
            }
        }
        // While the clip plays, its volume only rises, to the highest skid volume seen. Once it
        // stops, the volume returns to minSkdValue, so each new play starts from the threshold.
        if (skidSound.isPlaying)
        {
            if (skidSound.volume < targetcar.SkidSoundVolume)
            {
                skidSound.volume = targetcar.SkidSoundVolume;
            }
        }
        else
        {
            skidSound.volume = minSkdValue;
        }

	}
}
