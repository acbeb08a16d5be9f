using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's rules. At the start it sets up the dashboard and fills every stop with passengers;
/// when a stop's boarding is over it closes the front door, pays the checkpoint reward and makes
/// the new riders the ones to get off at the next stop; after the last stop the level is won.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule instanse;
    public RCCCarControllerV2 userCar;
    public VehicleDetailControl vehicleDetailControl;
    public BusRoadInfo busRoadInfo;
    public PeoplePrefabLoader peoplePrefabLoader;
    public RewardMoneyScript rewardMoneyScript;
    public List<BusParkMission> parkMissions = new List<BusParkMission>();
    public float emptyBusDoorDuration = 1.5f;
    public float backwardEngineRpmPercent = 0.5f;
    public bool iswin;
    public BusParkMission currentParkingMission;
    public List<SpecialArea> specialViews = new List<SpecialArea>();
    List<DancePeople> newRiders;
    bool getOffOver;

    void Awake()
    {
        instanse = this;
    }

    void Start()
    {
        vehicleDetailControl.Init(HeadlightState.None, WarningFlag.None);
        int waitPeopleCount = Main.Sington().GetUserData().getpeoplenumber;
        foreach (BusParkMission mission in parkMissions)
        {
            mission.CreatePeople(peoplePrefabLoader, waitPeopleCount);
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoOffOver");
    }

    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        UITween.HideTween("OpenBusDoor");
        SoundsStmosphere.Instance.CloseBusDoor();
        GameDataEditor.GDEUserDataData userData = Main.Sington().GetUserData();
        rewardMoneyScript.RewardMoney(ModeInfo.GetSington().IsInFreeMode() ? userData.freeModeCheckPointReward : userData.normalCheckPointReward);
        newRiders = new List<DancePeople>(busRoadInfo.currentGetInList);
        HandOverRiders();
        parkMissions.Remove((BusParkMission)note.sender);
        if (parkMissions.Count == 0)
        {
            iswin = true;
        }
    }

    void BusPeopleGoOffOver()
    {
        UITween.HideTween("OpenBackDoor");
        getOffOver = true;
        HandOverRiders();
    }

    /// <summary>
    /// The new riders become the get-off list once this stop's getting off is over too, so the
    /// list is not swapped while riders are still being released.
    /// </summary>
    void HandOverRiders()
    {
        if (newRiders == null || !getOffOver)
        {
            return;
        }
        busRoadInfo.getOffList = newRiders;
        newRiders = null;
        getOffOver = false;
    }

    /// <summary>
    /// The skip button: ends the boarding at once, and the getting off when the bus needs it.
    /// </summary>
    public void Skip()
    {
        if (currentParkingMission != null)
        {
            currentParkingMission.SkipGetIn();
        }
        if (busRoadInfo.NeedSkip())
        {
            busRoadInfo.SkipGetOff();
        }
    }

    public void AddSpecialView(SpecialArea area)
    {
        specialViews.Add(area);
    }

    public void RemoveSpecialView(SpecialArea area)
    {
        specialViews.Remove(area);
    }
}
