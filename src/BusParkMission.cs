/*
 * Spawns the passengers waiting at a stop and, once a bus has parked, sends them onto it one after
 * another. CreatePeople fills getInList, and ParkOK passes this mission to the parked BusRoadInfo,
 * sorts the list by walkTime and starts a chain of NextPeople calls whose gaps come from
 * getNextInterval. While detect is set, Update waits until every active passenger's scale has
 * dropped to 0.1 or less, then EndGetOn posts "BusPeopleGoInOver" and destroys this object.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BusParkMission : MonoBehaviour
{
    public GameObject busStopObject;
    public PeoplePositions peoplePositions;
    public PeoplePrefabLoader peoplePrefabLoader;
    public BusRoadInfo info;
    /// <summary>
    /// Base delay between two boarding starts, and the floor that getNextInterval never goes below.
    /// </summary>
    public float getInInterval = 1.5f;
    public float minGetInInterval = 0.5f;
    /// <summary>
    /// Index in getInList of the passenger who started walking most recently; it is set to
    /// getInList.Count once all have started or been skipped.
    /// </summary>
    [SerializeField]
    int nowindex;
    /// <summary>
    /// Set by ParkOK only when there are passengers; it gates the end check in Update.
    /// </summary>
    [SerializeField]
    bool detect;
    public List<DancePeople> getInList = new List<DancePeople>();
    void Start ()
    {
    }
    /// <summary>
    /// The requested count is capped at the number of entries in emptyGetInPosition, so asking for
    /// 5 people with 3 entries spawns 3.
    /// </summary>
    public List<DancePeople> CreatePeople(PeoplePrefabLoader targetPeoplePrefabLoader, int waitPeopleCount)
    {
        peoplePrefabLoader = targetPeoplePrefabLoader;
        if (peoplePositions == null)
        {
            peoplePositions = gameObject.GetComponent<PeoplePositions>();
        }

        if (waitPeopleCount > peoplePositions.emptyGetInPosition.Count)
        {
            waitPeopleCount = peoplePositions.emptyGetInPosition.Count;
        }

        // One TransformInfo is reused: each pass saves a random get-in position and then loads it
        // into the new instance.
        var info = new TransformInfo();
        DancePeople dancePeople = null;

        getInList.Clear();
        for (int i = 0; i < waitPeopleCount; i++)
        {
            info.SaveInfo(peoplePositions.RandomGetInPosition());
            dancePeople = InstantiateMissionPoint(info, peoplePrefabLoader.RandomDancePeoplePrefab().gameObject).GetComponent<DancePeople>();
            getInList.Add(dancePeople);
            // Snaps the spawned passenger onto the ground below the position it was given.
            dancePeople.transform.position = dancePeople.GetGroundPosition(dancePeople.transform.position);
        }

        return getInList;
    }

    /// <summary>
    /// The instance becomes a sibling of this object, not a child, so it is not removed when
    /// EndGetOn destroys this object.
    /// </summary>
    public GameObject InstantiateMissionPoint(TransformInfo targetInfo, GameObject targetPrefab)
    {
        GameObject needObject = GameObject.Instantiate(targetPrefab);


        needObject.transform.parent = transform.parent;
        targetInfo.LoadInfo(needObject.transform);

        return needObject;
    }

    /// <summary>
    /// Receives the object carrying the bus's BusRoadInfo, which takes this mission as its current
    /// one and copies getInList before boarding starts.
    /// </summary>
    void ParkOK(GameObject obj)
    {
        info = obj.GetComponent<BusRoadInfo>();
        info.ParkOK(this);
        nowindex = 0;
        if (getInList.Count > 0)
        {
            detect = true;
            for (int i = 0; i < getInList.Count; i++)
            {
                getInList[i].WalkToTarget(info.list, true, false);
            }
            // Sorting happens after WalkToTarget, so it orders passengers by their walkTime at
            // that point, and the shortest walk boards first.
            getInList.Sort((a, b) =>
                {
                    return ComparentDencePeople(a, b);
                });
            getInList[nowindex].StartWalkToTarget();
            Invoke("NextPeople", getNextInterval());
        }
        else
        {
            // With nobody waiting, Update never ends the mission, so a two-second delayed call
            // does it; passing false makes the delay follow the time scale.
            DOVirtual.DelayedCall(2, () =>
                {
                    EndGetOn();
                }, false);
        }
        UITween.ShowTween("OpenBusDoor");
        SoundsStmosphere.Instance.OpenBusDoor();

        // Hides the stop marker at once, while the object stays alive until EndGetOn.
        transform.localScale = Vector3.zero;
        CarParkGameRule.instanse.currentParkingMission = this;
    }

    /// <summary>
    /// Ascending comparison on walkTime; equal times give 0, so their order is left to List.Sort.
    /// </summary>
    public static int ComparentDencePeople(DancePeople a, DancePeople b)
    {
        int result = 0;
        if (a.walkTime > b.walkTime)
        {
            result = 1;
        }
        else if (a.walkTime < b.walkTime)
        {
            result = -1;
        }
        return result;
    }

    /// <summary>
    /// Each call starts the next passenger and schedules itself again, and the chain stops after
    /// the last index.
    /// </summary>
    void NextPeople()
    {
        nowindex++;
        if (nowindex < getInList.Count)
        {
            getInList[nowindex].StartWalkToTarget();
            Invoke("NextPeople", getNextInterval());
        }
    }

    /// <summary>
    /// Starts everyone not yet sent and makes every passenger who is still walking finish at once;
    /// setting nowindex to the count stops any later interval from reading the list.
    /// </summary>
    public void SkipGetIn()
    {
        Debug.Log(transform.parent.name + " Skip Get In : " + nowindex + " Time : " + Time.time);
        CancelInvoke("NextPeople");
        for (int i = nowindex + 1; i < getInList.Count; i++)
        {
            getInList[i].StartWalkToTarget();
        }

        for (int i = 0; i < getInList.Count; i++)
        {
            if (getInList[i].walkToTarget)
            {
                getInList[i].SkipWalk();
            }
        }

        nowindex = getInList.Count;
    }

    /// <summary>
    /// Shortens the gap when the passenger just started has a longer walk than the one before. With
    /// 1.5 and 0.5, walk times 2.0 then 2.4 give 1.5 − 0.4 = 1.1. A difference of 1.6 is clamped to
    /// 1.0, which gives 0.5.
    /// </summary>
    public float getNextInterval()
    {
        var needTime = getInInterval;

        if (nowindex < getInList.Count)
        {
            if (nowindex != 0)
            {
                if (getInList[nowindex].walkTime > getInList[nowindex - 1].walkTime)
                {
                    needTime -= Mathf.Clamp(getInList[nowindex].walkTime - getInList[nowindex - 1].walkTime, 0, needTime - minGetInInterval);
                }
            }
        }


        return needTime;
    }

    /// <summary>
    /// An inactive passenger does not hold the mission open; any active passenger whose scale.x is
    /// still above 0.1 does.
    /// </summary>
    void Update()
    {
        if (!detect)
        {
            return;
        }

        for (int i = 0; i < getInList.Count; i++)
        {
            if (getInList[i].gameObject.activeSelf)
            {
                if (getInList[i].gameObject.transform.localScale.x > 0.1f)
                {
                    return;
                }
            }
        }

        EndGetOn();
    }

    void EndGetOn()
    {
        detect = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
        Destroy(transform.gameObject);
    }

    public void OnDestroy()
    {
        Debug.Log("Destroy " + transform.parent.name + " Time : " + Time.time);
    }
}
