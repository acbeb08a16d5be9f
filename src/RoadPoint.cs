/*
 * Removes itself in Start. On trigger contact, a point without next takes the other point's next
 * and destroys the other point.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour
{
    public RoadPoint next;

    void Start()
    {
        Destroy(gameObject);
    }
    void LoadCar()
    {

    }


    void Update()
    {

    }
    void OnDrawGizmos()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (next == null && other.GetComponent<RoadPoint>())
        {
            next = other.GetComponent<RoadPoint>().next;
            Destroy(other.gameObject);
        }
    }
}
