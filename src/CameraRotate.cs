/*
 * Spins the object about its Y axis at speed degrees per second.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public float speed = 10.0f;

    void Start()
    {
    }

    void Update()
    {
        transform.Rotate(0, speed * Time.deltaTime, 0);
    }
}
