// Stand-in for the Realistic Car Controller asset's car (RCCCarControllerV2): no physics, only the
// values the scripts read and write, set by the scene or the host. Not the asset's code.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public float maxspeed = 120;
    public float steerAngle = 40;
    public WheelCollider FrontLeftWheelCollider;
    public WheelCollider FrontRightWheelCollider;
    public WheelCollider RearLeftWheelCollider;
    public WheelCollider RearRightWheelCollider;
    public float SkidSoundVolume;
    public bool brakeInput;
    public float maxEngineRPM = 6000;
    public float EngineRPM;
    public float speed;
    public float motorInput;
    public float SteeringWheenAngleDegree;

    /// <summary>The asset builds its engine torque curve here; with no physics there is nothing to build.</summary>
    public void EngineCurveInit() { }
}
