using UnityEngine;

/// <summary>
/// A passenger, or a guard, walking a path of points at speed. One getting in shrinks to nothing
/// at the bus door, the path's last point; one getting off starts at the door, the path's first
/// point, at full size. walkToTarget is true while walking.
/// </summary>
public class DancePeople : MonoBehaviour
{
    public float speed = 2;
    public float walkTime;
    public bool walkToTarget;
    public bool isInBus;
    Transform[] path;
    int pointIndex;
    bool getInBus;
    bool gettingOff;
    bool doorSoundPlayed;
    Vector3 fullScale = Vector3.one;

    void Awake()
    {
        fullScale = transform.localScale;
    }

    /// <summary>
    /// Sets the path and the time it takes; startNow starts walking at once, otherwise
    /// StartWalkToTarget does.
    /// </summary>
    public void WalkToTarget(Transform[] targetPath, bool targetGetInBus, bool startNow)
    {
        path = targetPath;
        getInBus = targetGetInBus;
        pointIndex = 0;
        doorSoundPlayed = false;
        Vector3 from = isInBus ? path[0].position : transform.position;
        float length = 0;
        foreach (Transform point in path)
        {
            length += Vector3.Distance(from, point.position);
            from = point.position;
        }
        walkTime = length / speed;
        if (startNow)
        {
            StartWalkToTarget();
        }
    }

    public void StartWalkToTarget()
    {
        gettingOff = isInBus;
        if (isInBus)
        {
            isInBus = false;
            transform.position = path[0].position;
            transform.localScale = fullScale;
        }
        walkToTarget = true;
    }

    void Update()
    {
        if (!walkToTarget)
        {
            return;
        }
        Vector3 target = path[pointIndex].position;
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        PlayDoorSound();
        if (transform.position == target && ++pointIndex >= path.Length)
        {
            Arrive();
        }
    }

    /// <summary>
    /// Near the door, once a walk: the get-on sounds while getting in, the get-off sounds while
    /// getting off.
    /// </summary>
    void PlayDoorSound()
    {
        SoundsStmosphere sounds = SoundsStmosphere.Instance;
        if (doorSoundPlayed || sounds == null)
        {
            return;
        }
        if (getInBus && Vector3.Distance(transform.position, path[path.Length - 1].position) <= sounds.getOnDistanceOffset)
        {
            doorSoundPlayed = true;
            sounds.PlayRandomGetOnSounds();
        }
        else if (gettingOff && Vector3.Distance(transform.position, path[0].position) <= sounds.getOffDistanceOffset)
        {
            doorSoundPlayed = true;
            sounds.PlayRandomGetOffSounds();
        }
    }

    void Arrive()
    {
        walkToTarget = false;
        if (getInBus)
        {
            isInBus = true;
            transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Ends the walk at once, at its last point.
    /// </summary>
    public void SkipWalk()
    {
        transform.position = path[path.Length - 1].position;
        Arrive();
    }

    /// <summary>
    /// The ground is at height 0.
    /// </summary>
    public Vector3 GetGroundPosition(Vector3 position)
    {
        return new Vector3(position.x, 0, position.z);
    }
}
