/*
 * Applies a car's paint and wheel textures from its GDE car record, sets its handling from its
 * upgrade level, and changes wheel forward grip while Jump is held. For the player's car, the
 * chosen paint and wheel go into the body and wheel materials themselves, and steer angle and top
 * speed grow per level. The player's car repeats this on the FreashPartyBusSurface notification. A
 * barrier car copies both materials on each refresh and picks a random paint and wheel. When it is
 * the same model as the player's current car, the player's paint and wheel are left out of the
 * pick. The copies are then put on the listed renderers.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartyBus : MonoBehaviour
{
    public Material body;
    public Material bodyInstance;
    public Material wheel;
    public Material wheelInstance;
    public bool isBarrier;
    public GameDataEditor.GDECarData cardata;
    public float NowMaxSpeed;

    public string CarName = "car1";
    public List<GameDataEditor.GDEItemData> parintList = new List<GameDataEditor.GDEItemData>();
    public List<MeshRenderer> bodyRenderList = new List<MeshRenderer>();
    public List<GameDataEditor.GDEItemData> wheelList = new List<GameDataEditor.GDEItemData>();
    public List<MeshRenderer> wheelRenderList = new List<MeshRenderer>();
    public RCCCarControllerV2 car;
    public float fstiffness = 3;
    void Awake()
    {
        if (GetComponent<RCCCarControllerV2>())
        {
            car = GetComponent<RCCCarControllerV2>();
        }
        // The first refresh runs before the observer is added, so the surface is applied without
        // waiting for a notification.
        FreashPartyBusSurface();

        if (!isBarrier)
        {
            NotificationCenter.DefaultCenter.AddObserver(this, "FreashPartyBusSurface");
        }

    }

    [ContextMenu("FreashPartyBusSurface")]
    public void FreashPartyBusSurface()
    {
        // CarName is the key of the car record; if no record is found, nothing changes.
        Main.Sington().GetGameDate().TryGetCustom(CarName, out cardata);
        if (cardata != null)
        {
            string key = cardata.nowpaint.resouce;
            parintList = new List<GameDataEditor.GDEItemData>();
            parintList.AddRange(cardata.paint_list);

            // Outside barrier mode the texture is set on the referenced material itself, so every
            // renderer using that material changes.
            bodyInstance = body;
            if (isBarrier)
            {
                if (Main.Sington().GetUserData().nowcar == CarName)
                {
                    // Removing the player's current paint means the random pick below cannot
                    // return it; the list must still hold at least one entry.
                    parintList.Remove(cardata.nowpaint);
                }
                // Random.Range on ints excludes the upper bound, and modulo Count folds the roll
                // into a valid index: with 4 paints, a roll of 237 gives index 1.
                key = parintList[Random.Range(0, parintList.Count * 100) % parintList.Count].resouce;
                // The copy is made first so ReplaceBodyMaterial can find the original body
                // material in each renderer and swap the copy in.
                bodyInstance = new Material(body);
                ReplaceBodyMaterial();
            }
            // Textures load from Resources under CarTex by the item's resouce name.
            Texture bodyTex = Resources.Load("CarTex/" + key) as Texture;
            bodyInstance.SetTexture("_MainTex", bodyTex);
            wheelInstance = wheel;
            string wheelKey = cardata.nowwheel.resouce;
            wheelList = new List<GameDataEditor.GDEItemData>();
            wheelList.AddRange(cardata.wheel_list);

            if (isBarrier)
            {
                if (Main.Sington().GetUserData().nowcar == CarName)
                {
                    wheelList.Remove(cardata.nowwheel);
                }
                wheelKey = wheelList[Random.Range(0, wheelList.Count * 100) % wheelList.Count].resouce;
                wheelInstance = new Material(wheel);
                ReplaceWheelMaterial();
            }

            Texture wheelTex = Resources.Load("CarTex/" + wheelKey) as Texture;
            wheelInstance.SetTexture("_MainTex", wheelTex);
            if (!isBarrier && car != null)
            {
                // Example: maxHanding 30, handingAdd 2 and currentLevel 3 give a steer angle of
                // 36.
                car.steerAngle = cardata.maxHanding + cardata.currentLevel * cardata.handingAdd;
                car.maxspeed = cardata.maxSpeed + cardata.currentLevel * cardata.speedAdd;
                car.EngineCurveInit();
            }
        }
    }

    public void ReplaceBodyMaterial()
    {
        for (int i = 0; i < bodyRenderList.Count; i++)
        {
            if (bodyRenderList[i] != null)
            {
                // sharedMaterials returns a copy of the array, so the edited array must be
                // assigned back before the renderer uses it.
                Material[] materials = (bodyRenderList[i]).sharedMaterials;
                ReplaceMateriArray(ref materials, body, bodyInstance);
                (bodyRenderList[i]).sharedMaterials = materials;
            }

        }
    }

    public void ReplaceWheelMaterial()
    {
        for (int i = 0; i < wheelRenderList.Count; i++)
        {
            if (wheelRenderList[i] != null)
            {
                Material[] materials = (wheelRenderList[i]).sharedMaterials;
                ReplaceMateriArray(ref materials, wheel, wheelInstance);
                (wheelRenderList[i]).sharedMaterials = materials;
            }
        }
    }
    public void ReplaceMateriArray(ref Material[] current, Material old, Material targetNew)
    {
        for (int i = 0; i < current.Length; i++)
        {
            // Matching is by reference to the original material; slots that hold other materials
            // are left as they are.
            if (old == current[i])
            {
                current[i] = targetNew;
            }
        }
    }

    void Update()
    {
        if (car == null)
        {
            return;
        }

        if (!isBarrier)
        {
            NowMaxSpeed = car.maxspeed;
        }
        // Holding Jump sets the forward stiffness of all four wheels to fstiffness (3 by default);
        // otherwise it is set back to 1.75 every frame. WheelFrictionCurve is a struct, so each
        // copy is edited and then assigned back.
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButton("Jump"))
        {
            WheelFrictionCurve currentForward = car.RearLeftWheelCollider.forwardFriction;
            currentForward.stiffness = fstiffness;
            car.RearLeftWheelCollider.forwardFriction = currentForward;
            currentForward = car.RearRightWheelCollider.forwardFriction;
            currentForward.stiffness = fstiffness;
            car.RearRightWheelCollider.forwardFriction = currentForward;
            currentForward = car.FrontLeftWheelCollider.forwardFriction;
            currentForward.stiffness = fstiffness;
            car.FrontLeftWheelCollider.forwardFriction = currentForward;
            currentForward = car.FrontRightWheelCollider.forwardFriction;
            currentForward.stiffness = fstiffness;
            car.FrontRightWheelCollider.forwardFriction = currentForward;
        }
        else
        {
            WheelFrictionCurve currentForward = car.RearLeftWheelCollider.forwardFriction;
            currentForward.stiffness = 1.75f;
            car.RearLeftWheelCollider.forwardFriction = currentForward;
            currentForward = car.RearRightWheelCollider.forwardFriction;
            currentForward.stiffness = 1.75f;
            car.RearRightWheelCollider.forwardFriction = currentForward;
            currentForward = car.FrontLeftWheelCollider.forwardFriction;
            currentForward.stiffness = 1.75f;
            car.FrontLeftWheelCollider.forwardFriction = currentForward;
            currentForward = car.FrontRightWheelCollider.forwardFriction;
            currentForward.stiffness = 1.75f;
            car.FrontRightWheelCollider.forwardFriction = currentForward;

        }
    }
}
