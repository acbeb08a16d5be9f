/*
 * Runs the passengers getting off a parked bus, which happens alongside the boarding handled by
 * BusParkMission. ParkOK copies the mission's boarding list and sends each passenger in getOffList
 * along getOffStartPath to a random get-off point, starting them one by one through a NextPeople
 * chain spaced by getNextInterval. Once the last one has been started, or the bus turns out to be
 * empty, EndGetOff posts "BusPeopleGoOffOver" after a delay. NeedSkip and SkipGetOff let a caller
 * finish the whole sequence early.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BusRoadInfo : MonoBehaviour
{
    public Transform[] list;
    public Transform[] getOffStartPath; // 上車後移動到下車起點
    public float getInInterval = 2f;
    public float minGetInInterval = 0.75f;
    /// <summary>
    /// inverseGetInPointCount, nowindex and detect are not read by the code shown here;
    /// getInInterval and minGetInInterval set the spacing between people getting off.
    /// </summary>
    public int inverseGetInPointCount = 2;
    [SerializeField]
    int nowindex;
    [SerializeField]
    bool detect;
    public BusParkMission currentParkMission;
    public List<DancePeople> currentGetInList = new List<DancePeople>();
    public List<DancePeople> getOffList = new List<DancePeople>(); // 所有下車民眾
    public List<DancePeople> hasGetOffList = new List<DancePeople>(); // 已經離開公車的民眾

    public CarParkGameRule gameRule;
    public float emptyBusDoorDuration = 1.5f; // 車上無人打開門的時間
    /// <summary>
    /// The duration taken from CarParkGameRule replaces any value set in the inspector.
    /// </summary>
    void Start()
    {
        gameRule = CarParkGameRule.instanse;
        emptyBusDoorDuration = gameRule.emptyBusDoorDuration;
    }
    public void ParkOK(BusParkMission targetParkMission)
    {
        nowindex = 0;
        currentGetInList.Clear();
        currentGetInList.AddRange(targetParkMission.getInList);

        UITween.ShowTween("OpenBackDoor");

        if (getOffList.Count > 0)
        {
            detect = true;
            // This must be assigned before GetGetOffPath is called, because that method reads the
            // mission's PeoplePositions.
            currentParkMission = targetParkMission;
            for (int i = 0; i < getOffList.Count; i++)
            {
                // GetGetOffPath is called once per passenger, so each one gets a random end point
                // of their own after the shared start path.
                getOffList[i].WalkToTarget(GetGetOffPath(), false, false);
            }
            getOffList[nowindex].StartWalkToTarget();
            // hasGetOffList grows as each passenger is started, not when they arrive.
            hasGetOffList.Add(getOffList[nowindex]);
            Invoke("NextPeople", getNextInterval());
        }
        else
        {
            // For an empty bus, the door stays open for emptyBusDoorDuration before EndGetOff,
            // which then adds its own one-second delay.
            DOVirtual.DelayedCall(emptyBusDoorDuration, () =>
                {
                    EndGetOff();
                }, false);
        }
    }

    void NextPeople()
    {
        nowindex++;
        if (nowindex < getOffList.Count)
        {
            getOffList[nowindex].StartWalkToTarget();
            hasGetOffList.Add(getOffList[nowindex]);
            Invoke("NextPeople", getNextInterval());
        }
        else
        {
            // Runs right after the last passenger starts walking, without waiting for anyone to
            // arrive.
            EndGetOff();
        }
    }

    public void EndGetOff()
    {
        // Passing true makes the one-second delay ignore the time scale.
        DOVirtual.DelayedCall(1, () =>
            {
                NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoOffOver");
            }, true);
    }

    /// <summary>
    /// True while anyone is still walking or someone has not yet been started.
    /// </summary>
    public bool NeedSkip()
    {
        bool result = false;
        for (int i = 0; i < getOffList.Count; i++)
        {
            if (getOffList[i].walkToTarget)
            {
                result = true;
            }
        }

        if (nowindex < getOffList.Count)
        {
            result = true;
        }

        return result;
    }

    public void SkipGetOff()
    {
        CancelInvoke("NextPeople");
        for (int i = nowindex + 1; i < getOffList.Count; i++)
        {
            getOffList[i].StartWalkToTarget();
            hasGetOffList.Add(getOffList[i]);
        }

        for (int i = 0; i < getOffList.Count; i++)
        {
            if (getOffList[i].walkToTarget)
            {
                getOffList[i].SkipWalk();
            }
        }

        // nowindex below the count means the NextPeople chain never reached EndGetOff, so the
        // notification is posted here exactly once.
        if (nowindex < getOffList.Count)
        {
            EndGetOff();
            nowindex = getOffList.Count;
        }
    }

    public Transform[] GetGetOffPath()
    {
        List<Transform> needList = new List<Transform>();
        needList.AddRange(getOffStartPath);
        needList.Add(currentParkMission.peoplePositions.RandomGetOffPosition());
        return needList.ToArray();
    }

    /// <summary>
    /// Same spacing rule as BusParkMission.getNextInterval with defaults of 2 and 0.75: a 0.5
    /// longer walk than the previous passenger gives 1.5, and any gap of 1.25 or more gives 0.75.
    /// </summary>
    public float getNextInterval()
    {
        var needTime = getInInterval;

        if (nowindex < getOffList.Count)
        {
            if (nowindex != 0)
            {
                if (getOffList[nowindex].walkTime > getOffList[nowindex - 1].walkTime)
                {
                    needTime -= Mathf.Clamp(getOffList[nowindex].walkTime - getOffList[nowindex - 1].walkTime, 0, needTime - minGetInInterval);
                }
            }
        }


        return needTime;
    }
}
