using UnityEngine;

/// <summary>
/// Whether the player is in this car and can drive it.
/// </summary>
public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}
