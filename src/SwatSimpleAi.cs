/*
 * Walks a character back and forth along a waypoint path. It counts down a random wait, sends
 * targetPeople along the path, then reverses the list so the next trip goes the other way. The
 * countdown pauses while targetPeople.walkToTarget is true.
 */
using UnityEngine;
using System.Collections.Generic;
using TouchScript.Gestures;

public class SwatSimpleAi : MonoBehaviour {

    public DancePeople targetPeople;
    public float lastTimeLeft = -1;
    public Vector2 randomIntervalVector;
    public List<Transform> path = new List<Transform>();

    
	// Use this for initialization
	void Start () {
        lastTimeLeft = Random.Range(randomIntervalVector.x, randomIntervalVector.y);
	}

    void StartGuardMission()
    {
        targetPeople.WalkToTarget(path.ToArray(), false, true);
        path.Reverse();
        // Each new wait is drawn again and floored at 1 second, so trips never start back to back.
        // The first wait, drawn in Start, has no floor.
        lastTimeLeft = Random.Range(randomIntervalVector.x, randomIntervalVector.y);
        if (lastTimeLeft < 1)
            lastTimeLeft = 1;
    }
    
    // Update is called once per frame
    void Update () {
        if (targetPeople.walkToTarget)
        {
            return;
        }
        // A negative lastTimeLeft stops the countdown entirely.
        if (lastTimeLeft >= 0)
        {
            lastTimeLeft -= Time.deltaTime;
            if (lastTimeLeft <= 0)
            {
                StartGuardMission();
            }
        }
    }
}
