/*
 * Drives the in-car dashboard and cabin: the speed and RPM gauges, horn, steering-wheel rotation,
 * turn-signal indicators and headlight modes. Init takes the player's car from CarParkGameRule and
 * light intensities from the user data. It then subscribes to two notifications and posts both
 * once, so indicators and lights match the starting state. OnToggleWarning and OnNextHeadLight
 * change state and post the same notifications, and each handler copies the sender's state before
 * updating its objects. Init must run before Update, which reads userCar.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class VehicleDetailControl : MonoBehaviour{

    public HeadlightState currentHeadLightState;
    public GameObject highbeam;
    public Light highbeamLight;
    public GameObject lowbeam;
    public Light lowbeamLight;
    public GameObject headLightNone;
    public GameObject headLightDash;
    public WarningFlag currentWarningFlag;
    public FrameImageAnimation leftTurnWarningAnimation;
    public FrameImageAnimation rightTurnWarningAnimation;
    public FrameImageAnimation bothTurnWarningAnimation;
    public ImageSlot speedSlot;
    public ImageSlot engineRmpSlot;
    public Transform vehicleSteeringWheel;
    public float vehicleSteeringWheelMoveSpeed = 30;
    public float oldSteerAngle=0;
    public int steeringAngleDirection = -1;
    public List<MeshRenderer> bodyMeshRendererList = new List<MeshRenderer>();
    public RCCCarControllerV2 userCar;
    public GameDataEditor.GDEUserDataData userData;
    public Button hornButton;
    public bool isHornButtonDown;
    public AudioSource[] carHorns;
    /// <summary>
    /// The horn index is resolved lazily. The user's nowcar string is parsed as an integer from its
    /// fourth character on, and 1 is subtracted for a zero-based index. For example, "5" there
    /// gives index 4. The index is clamped, so one past the last horn uses the last horn, and null
    /// is returned if no horns are assigned.
    /// </summary>
    public AudioSource NowCarHorn 
    {
        get
        {
            if (nowCarIndex == -1)
            {
                nowCarIndex = (int.Parse(Main.Sington().GetUserData().nowcar.Substring(3))-1);
            }
            if (carHorns.Length > 0)
            {
                return carHorns[Mathf.Clamp(nowCarIndex, 0, carHorns.Length - 1)];
            }
            else
                return null;
        }
    }
    public AudioSource turnWarningAudioSource;
    public Transform targetCompartment;


    public int nowCarIndex = -1;
    public void Init(HeadlightState targetLightState, WarningFlag targetFlag)
    {
        // Resetting to -1 makes the horn index re-read the current car on the next access.
        nowCarIndex = -1;
        isHornButtonDown = false;
        currentHeadLightState = targetLightState;
        currentWarningFlag = targetFlag;
        userCar = CarParkGameRule.instanse.userCar;
        speedSlot.Init(speedSlot.maxSlot, userCar.maxspeed);
        engineRmpSlot.Init(engineRmpSlot.maxSlot, userCar.maxEngineRPM);
        userData = Main.Sington().GetUserData();
        // Intensities are chosen by the daytime flag. Either light may be unassigned and is then
        // skipped.
        if (userData.isDayTime)
        {
            if (lowbeamLight != null)
            {
                lowbeamLight.intensity = userData.dayTimeLowBeamIntensity;
            }
            if (highbeamLight != null)
            {
                highbeamLight.intensity = userData.dayTimeHightBeamIntensity;
            }
        }
        else
        {
            if (lowbeamLight != null)
            {
                lowbeamLight.intensity = userData.nightTimeLowBeamIntensity;
            }
            if (highbeamLight != null)
            {
                highbeamLight.intensity = userData.nightTimeHightBeamIntensity;
            }
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshWarningFlag");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshHeadBeam");
        // Posting right after subscribing refreshes the indicators and lights at startup. Because
        // the handlers read state from note.sender, any receiver adopts the posting instance's
        // state.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshWarningFlag");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshHeadBeam");
    }

    public float speedScale = 1;

	public void Update () {
        speedSlot.FreshInfo(userCar.speed * speedScale);
        // While reversing (motorInput below -0.05), the RPM gauge is capped at maxEngineRPM times
        // backwardEngineRpmPercent. For example, with a max of 7000 and a percent of 0.5, the
        // gauge never shows more than 3500.
        if (userCar.motorInput < -0.05)
        {
            if (userCar.EngineRPM > userCar.maxEngineRPM * CarParkGameRule.instanse.backwardEngineRpmPercent)
            {
                engineRmpSlot.FreshInfo(userCar.maxEngineRPM * CarParkGameRule.instanse.backwardEngineRpmPercent);
            }
            else
            {
                engineRmpSlot.FreshInfo(userCar.EngineRPM);
            }
        }
        else
        {
            engineRmpSlot.FreshInfo(userCar.EngineRPM);
        }
        // While the button is held, the horn plays and loops. On release only looping is turned
        // off, so the clip already playing finishes and then stops.
        if (hornButton != null && NowCarHorn != null)
        {
            if (isHornButtonDown)
            {
                if (NowCarHorn.isPlaying == false)
                {
                    NowCarHorn.Play();
                }
                if (NowCarHorn.loop != isHornButtonDown)
                {
                    NowCarHorn.loop = isHornButtonDown;
                }
            }
            else
            {
                if (NowCarHorn.loop != isHornButtonDown)
                {
                    NowCarHorn.loop = isHornButtonDown;
                }
            }

        }
        if (vehicleSteeringWheel != null)
        {
            // MoveTowards limits how fast the wheel turns. At 30 degrees per second and 60 fps it
            // moves at most 0.5 degrees per frame, so a 90-degree swing takes 3 seconds.
            // steeringAngleDirection -1 mirrors the car's wheel angle onto the z rotation.
            oldSteerAngle = Mathf.MoveTowards(oldSteerAngle, userCar.SteeringWheenAngleDegree*steeringAngleDirection, vehicleSteeringWheelMoveSpeed * Time.deltaTime);
            vehicleSteeringWheel.localRotation = Quaternion.Euler(0, 0, oldSteerAngle);
        }

        // After a win, any playing indicator sound is stopped every frame, but the indicator
        // animations are left as they are.
        if (turnWarningAudioSource != null && CarParkGameRule.instanse.iswin)
        {
            if (turnWarningAudioSource.isPlaying)
            {
                turnWarningAudioSource.loop = false;
                turnWarningAudioSource.Stop();
            }
            
        }

	}

    public void HornButtonDown()
    {
        isHornButtonDown = true;
    }

    public void HornButtonUP()
    {
        isHornButtonDown = false;
    }

    public void OnToggleWarning(int flagValue)
    {
        // The int from the UI is cast to WarningFlag, and choosing the active flag again turns it
        // off. For example, with Left active, pressing Left gives None and pressing Right gives
        // Right.
        WarningFlag tempValue = (WarningFlag)flagValue;
        if (currentWarningFlag != tempValue)
        {
            currentWarningFlag = tempValue;
        }
        else
        {
            currentWarningFlag = WarningFlag.None;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshWarningFlag");
    }

    public void OnNextHeadLight()
    {
        // Cycles None to LowBeam to HighBeam and back to None, and any other value goes to None.
        if (currentHeadLightState == HeadlightState.None)
        {
            currentHeadLightState = HeadlightState.LowBeam;
        }
        else if (currentHeadLightState == HeadlightState.LowBeam)
        {
            currentHeadLightState = HeadlightState.HighBeam;
        }
        else
        {
			currentHeadLightState = HeadlightState.None;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshHeadBeam");
    }


    public void FreshWarningFlag(NotificationCenter.Notification note)
    {
        // The sender is cast explicitly, so a post from anything other than a VehicleDetailControl
        // throws InvalidCastException.
        VehicleDetailControl tempCenter = (VehicleDetailControl)note.sender;
        currentWarningFlag = tempCenter.currentWarningFlag;
        if (turnWarningAudioSource != null)
        {
            if (currentWarningFlag != WarningFlag.None)
            {
                // Stopping before Play restarts the looping tick sound from the beginning on every
                // change.
                turnWarningAudioSource.Stop();
                turnWarningAudioSource.loop = true;
                turnWarningAudioSource.Play();
            }
            else
            {
                turnWarningAudioSource.Stop();
            }
        }



        if (currentWarningFlag != WarningFlag.None)
        {
            if (currentWarningFlag == WarningFlag.Left)
            {
                // Resets the animation's countdown to a full frameInterval and shows frame 0, so
                // the blink starts fresh each time.
                leftTurnWarningAnimation.nextLeftTime = leftTurnWarningAnimation.frameInterval;
                leftTurnWarningAnimation.gameObject.SetActive(true);
                leftTurnWarningAnimation.SetFrameIndex(0);

                rightTurnWarningAnimation.gameObject.SetActive(false);
                if (bothTurnWarningAnimation != null)
                {
                    bothTurnWarningAnimation.gameObject.SetActive(false);
                }
                
            }
            else if (currentWarningFlag == WarningFlag.Right)
            {
                rightTurnWarningAnimation.nextLeftTime = rightTurnWarningAnimation.frameInterval;
                rightTurnWarningAnimation.gameObject.SetActive(true);
                rightTurnWarningAnimation.SetFrameIndex(0);

                leftTurnWarningAnimation.gameObject.SetActive(false);
                if (bothTurnWarningAnimation != null)
                {
                    bothTurnWarningAnimation.gameObject.SetActive(false);
                }
            }
            else if(currentWarningFlag== WarningFlag.Both)
            {
                // For Both, the combined animation is used if assigned. Otherwise the left and
                // right animations run together.
                if (bothTurnWarningAnimation != null)
                {
                    bothTurnWarningAnimation.nextLeftTime = bothTurnWarningAnimation.frameInterval;
                    bothTurnWarningAnimation.gameObject.SetActive(true);
                    bothTurnWarningAnimation.SetFrameIndex(0);

                    leftTurnWarningAnimation.gameObject.SetActive(false);
                    rightTurnWarningAnimation.gameObject.SetActive(false);
                }
                else
                {
                    leftTurnWarningAnimation.nextLeftTime = leftTurnWarningAnimation.frameInterval;
                    leftTurnWarningAnimation.gameObject.SetActive(true);
                    leftTurnWarningAnimation.SetFrameIndex(0);

                    rightTurnWarningAnimation.nextLeftTime = rightTurnWarningAnimation.frameInterval;
                    rightTurnWarningAnimation.gameObject.SetActive(true);
                    rightTurnWarningAnimation.SetFrameIndex(0);
                }
            }
        }
        else
        {
            leftTurnWarningAnimation.gameObject.SetActive(false);
            rightTurnWarningAnimation.gameObject.SetActive(false);
            if (bothTurnWarningAnimation != null)
            {
                bothTurnWarningAnimation.gameObject.SetActive(false);
            }
        }
    }

    public void FreshHeadBeam(NotificationCenter.Notification note)
    {
        VehicleDetailControl tempCenter = (VehicleDetailControl)note.sender;
        currentHeadLightState = tempCenter.currentHeadLightState;

        // At night, when the user data requires headlights, None is raised to LowBeam, so the
        // lights cannot be switched off.
        if (currentHeadLightState == HeadlightState.None && userData.isDayTime == false && userData.requirdHeadLightInNightTime == true)
            currentHeadLightState = HeadlightState.LowBeam;

        // The dash headlight object is switched on in every state.
        headLightDash.SetActive(true);
		if (currentHeadLightState == HeadlightState.None)
        {
            headLightNone.SetActive(true);
            lowbeam.SetActive(false);
            highbeam.SetActive(false);
           
        }
        else if (currentHeadLightState == HeadlightState.LowBeam)
        {
            headLightNone.SetActive(false);
            lowbeam.SetActive(true);
            highbeam.SetActive(false);

            headLightDash.SetActive(true);
        }
        else
        {
            headLightNone.SetActive(false);
            lowbeam.SetActive(false);
            highbeam.SetActive(true);

            headLightDash.SetActive(true);
        }
        // Each Light object follows the active state of its mode object, so only the selected beam
        // emits light.
        if (lowbeamLight != null)
        {
            lowbeamLight.gameObject.SetActive(lowbeam.activeSelf);
        }

        if (highbeamLight != null)
        {
            highbeamLight.gameObject.SetActive(highbeam.activeSelf);
        }
    }

    /// <summary>
    /// True means first-person view: body renderers are hidden and the compartment is shown, and
    /// false does the reverse. Each value is compared first so it is written only when it changes.
    /// </summary>
    public void ToggleFirstCameraView(bool targetFlag)
    {
        
        foreach (var bodyRenderer in bodyMeshRendererList)
        {
            if (bodyRenderer.enabled != (!targetFlag))
            {
                bodyRenderer.enabled = !targetFlag;
            }
        }
        if (targetCompartment != null)
        {
            if (targetCompartment.gameObject.activeSelf != targetFlag)
            {
                targetCompartment.gameObject.SetActive(targetFlag);
            }
        }
    }
}
