using UnityEngine;

public class ParkTriger : MonoBehaviour
{
    /// <summary>
    /// Counts the "ParkCube" colliders currently inside. target is the last one entered and is
    /// cleared on any exit, even if others remain.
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
            target =null;
        }
    }
}
