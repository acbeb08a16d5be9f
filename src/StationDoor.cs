/*
 * Moves up one level in the hierarchy on Awake and shows the first two door tweens whenever a
 * collider enters its trigger.
 */
using UnityEngine;

public class StationDoor : MonoBehaviour {

    public UITween[] doors;
    private void Awake()
    {
        transform.parent = transform.parent.parent;
    }
    private void OnTriggerEnter(Collider other)
    {
        doors[0].Show();
        doors[1].Show();
    }
}
