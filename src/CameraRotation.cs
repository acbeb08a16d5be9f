/*
 * Turns the object from mouse drags and resizes it with the scroll wheel. The yaw X wraps within
 * 0..360 and the pitch Y is clamped between MinY and MaxY, and OnGUI rebuilds the rotation from
 * both on every GUI event.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public float X;
    public float Y;

    public float Speed = 0.2f;

    public float MaxY = 60f;
    public float MinY = -10f;

    void Start()
    {
        transform.rotation = Quaternion.Euler(0, X, 0) * Quaternion.Euler(Y, 0, 0);
    }

    void Update()
    {

    }

    void OnGUI()
    {
        if (Event.current.type == EventType.MouseDrag)
        {
            // Adding 360 before the modulo keeps X non-negative, e.g. X 5 with delta.x -100 at
            // speed 0.2 gives -15 + 360 = 345.
            X = (X + Speed * Event.current.delta.x + 360.0f) % 360.0f;
            Y = Mathf.Clamp(Y + Speed * Event.current.delta.y, MinY, MaxY);
        }

        if (Event.current.type == EventType.ScrollWheel)
        {
            // A positive delta.y grows the object, e.g. delta.y 1 multiplies the scale by 0.99^-1,
            // about 1.0101.
            transform.localScale = transform.localScale * Mathf.Pow(0.99f, -Event.current.delta.y);
        }

        transform.rotation = Quaternion.Euler(0, X, 0) * Quaternion.Euler(Y, 0, 0);
    }
}
