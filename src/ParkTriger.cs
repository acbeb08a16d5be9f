using UnityEngine;

public class ParkTriger : MonoBehaviour
{
    /// <summary>
    /// Counts the "ParkCube" colliders currently inside. target is the last one entered and is
    /// cleared once the last one exits.
    /// </summary>
    public int hitCount;
    public Transform target;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount++;
            target = other.transform;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitCount--;
            if (hitCount == 0) target =null;
        }
    }
}
