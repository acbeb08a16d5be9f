/*
 * Decides when a car has parked in this spot. The car must touch the center trigger and none of
 * the four side triggers, move slower than 0.1 horizontally and face within 20 degrees of the
 * area's forward. It must hold all of this for completeTime seconds. While the conditions hold, a
 * ParkInfo bar is created from Resources and shows progress; breaking any condition resets the
 * timer. On success the area shrinks to zero scale, sends ParkOK with the car and posts the
 * completion notification.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour
{

    public ParkTriger[] Sides;
    public ParkTriger center;

    public float angle;
    public float time, progress;
    public bool succeed;

    public float currentAngle;
    public Transform directionParticle;
    private float targetSpeed;
    public ParkInfo bar;
    public float completeTime = 2;
    public string ParkCompleteSendMessge = "ParkComplete";
    public bool supportInverseParking = true;
    void Start()
    {
        // Start overrides the inspector and turns inverse parking off.
        supportInverseParking = false;

        if (directionParticle == null)
        {
            directionParticle = transform.FindChild("Direction");
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (succeed)
        {
            transform.localScale =  Vector3.zero;
            if (directionParticle != null && directionParticle.gameObject.activeSelf)
            {
                directionParticle.gameObject.SetActive(false);
            }
            return;
        }

        if (center.hitCount > 0 && !succeed)
        {
            Vector3 tmpSpeed = center.target.parent.GetComponent<Rigidbody>().velocity;
            tmpSpeed.y = 0;

            targetSpeed = tmpSpeed.magnitude;

            currentAngle = Vector3.Angle(center.target.root.forward, transform.forward);
            if (currentAngle > 90 && supportInverseParking)
            {
                // With inverse parking on, facing 170 degrees counts as 10, so a car that backs in
                // passes the angle test.
                currentAngle = 180 - currentAngle;
            }
            if (Sides[0].hitCount == 0 && Sides[1].hitCount == 0 && Sides[2].hitCount == 0 && Sides[3].hitCount == 0 && center.hitCount > 0 && targetSpeed < 0.1f && currentAngle < 20)
            {
                if (!bar)
                {
                    bar = (Instantiate(Resources.Load("ParkInfo")) as GameObject).GetComponent<ParkInfo>();
                }
                time += Time.deltaTime;

                if (time >= completeTime)
                {
                    time = completeTime;
                    succeed = true;
                    if (bar)
                    {
                        Destroy(bar.gameObject);
                    }
                    gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
                    NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);
                }
                bar.SetBar(progress);
            }
            else
            {
                time = 0;
            }

            // Example: with completeTime 2 and 1.5 seconds held, progress is 0.75; the bar
            // receives that value on the next frame.
            progress = time / completeTime;
        }
        else
        {
            if (bar)
            {
                Destroy(bar.gameObject);
            }
        }
    }
}
