using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StopTests : Game
{
    /// <summary>
    /// Static, so it is shared across tests; Start empties it after opening the scene.
    /// </summary>
    static string n;
    class Probe : MonoBehaviour { void ParkComplete() { n += "P"; } void BusPeopleGoInOver() { n += "I"; } void BusPeopleGoOffOver() { n += "O"; } }
    static BusParkMission M(int s) { return Get<BusParkMission>("Stop" + s + "/ParkArea"); }
    static BusRoadInfo B { get { return Get<BusRoadInfo>("Bus/ParkCube"); } }
    static CarParkGameRule R { get { return Get<CarParkGameRule>("GameRule"); } }
    static void Start(int people = 4)
    {
        // Set before Open because the scene reads it when spawning; 10 requested gives only 6 at
        // Stop1.
        User.getpeoplenumber = people;
        Open("ingameDay");
        n = "";
        Probe p = new GameObject("Probe").AddComponent<Probe>();
        foreach (string s in new[] { "ParkComplete", "BusPeopleGoInOver", "BusPeopleGoOffOver" }) NotificationCenter.DefaultCenter.AddObserver(p, s);
        Run("set Bus position 0,0,0");
    }
    /// <summary>
    /// The default of 121 frames completes a park: the bar is at half after 61 frames, and
    /// completion comes at frame 121.
    /// </summary>
    static void Park(int s, int f = 121) { Run("send Stop" + s + "/ParkArea/Center OnTriggerEnter ParkCube", "frames " + f); }
    // Runs frames until c holds; returns the time
    static float Until(Func<bool> c) { for (int i = 0; i < 600 && !c(); i++) Host.Frame(); Assert.True(c()); return Time.time; }
    // The wait after releasing l[i], shortened by a longer walk than the one before
    static float Gap(List<DancePeople> l, int i, float a, float min) { return a - (i > 0 ? Mathf.Clamp(l[i].walkTime - l[i - 1].walkTime, 0, a - min) : 0); }
    static Vector3 P(string path) { return Find(path).transform.position; }
    /// <summary>
    /// Allows 0.04 seconds, a little over two frames at 60 per second.
    /// </summary>
    static void Near(float want, float got) { Assert.True(Math.Abs(want - got) < 0.04f, want + " " + got); }

    [Fact]
    public void LevelStartSpawnsPassengersAtEachStop()
    {
        Open("ingameDay");
        foreach (int s in new[] { 1, 2 })
        {
            List<DancePeople> l = M(s).getInList;
            // Four passengers per stop by default, each a child of its stop, at ground level and
            // at a distinct position.
            Assert.Equal(4, l.Count);
            Assert.All(l, p => { Assert.Equal("Stop" + s, p.transform.parent.name); Assert.Equal(0, p.transform.position.y); });
            Assert.Equal(4, l.Select(p => p.transform.position).Distinct().Count());
        }
        Assert.Same(Get<RCCCarControllerV2>("Bus"), Get<VehicleDetailControl>("Dashboard").userCar);
        User.getpeoplenumber = 10;
        Open("ingameDay");
        Assert.Equal(6, M(1).getInList.Count);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void HoldingStillInTheCentreParks()
    {
        Start();
        Park(1, 61);
        // After 61 frames the bar is half full. Completion removes ParkInfo, hides the area, makes
        // it the rule's current mission and posts P.
        Assert.Equal(0.5f, Get<ParkInfo>("ParkInfo(Clone)").bar.fillAmount, 2);
        Assert.Equal("", n);
        Run("frames 59");
        Assert.True(Shown("Stop1/ParkArea"));
        Run("frames 1");
        Assert.Throws<ArgumentException>(() => Find("ParkInfo(Clone)"));
        Assert.False(Shown("Stop1/ParkArea"));
        Assert.Same(M(1), R.currentParkingMission);
        Assert.Equal("P", n);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void OneOfTwoCubesLeavingKeepsTheHold()
    {
        Start();
        GameObject centre = Find("Stop1/ParkArea/Center");
        Collider bus = Get<Collider>("Bus/ParkCube");
        // A second ParkCube on the bus: if one leaves while the other stays, the hold must not
        // reset.
        GameObject back = new GameObject("ParkCube");
        back.transform.parent = Find("Bus").transform;
        Host.Send(centre, "OnTriggerEnter", back.AddComponent<Collider>());
        Host.Send(centre, "OnTriggerEnter", bus);
        Host.Send(centre, "OnTriggerExit", back.GetComponent<Collider>());
        Run("frames 121");
        Assert.Equal("P", n);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SideSpeedOrHeadingResetsTheTime()
    {
        Start();
        ParkArea a = Get<ParkArea>("Stop1/ParkArea");
        Park(1, 60);
        // Touching a side resets time to 0. Vertical velocity lets the timer reach 1 after 60
        // frames, but sideways speed or a 170-degree heading resets it, and the park never
        // completes.
        Run("send Stop1/ParkArea/SideLeft OnTriggerEnter ParkCube", "frames 1");
        Assert.Equal(0, a.time);
        Run("send Stop1/ParkArea/SideLeft OnTriggerExit ParkCube", "set Bus velocity 0,3,0", "frames 60");
        Assert.Equal(1, a.time, 2);
        Run("set Bus velocity 1,0,0", "frames 1");
        Assert.Equal(0, a.time);
        Run("set Bus velocity 0,0,0", "frames 60", "set Bus rotation 0,170,0", "frames 1");
        Assert.Equal(0, a.time);
        Run("frames 150");
        Assert.Equal("", n);
    }

    [Fact]
    public void PassengersBoardShortestFirstAndRuleRewards()
    {
        Start();
        int money = User.money;
        Park(1);
        float t = Time.time;
        BusParkMission m = M(1);
        List<DancePeople> l = m.getInList.ToList();
        // getInList is ordered by walkTime, shortest first.
        Assert.Equal(l.OrderBy(p => p.walkTime), l);
        Run("frames 18");
        Assert.True(Shown("OpenBusDoor"));
        Assert.True(Get<SoundsStmosphere>("Crowd").isDoorOpen);
        // Each release follows the previous one by 1.5 seconds, shortened by the walk-time
        // difference but never below 0.5.
        for (int i = 1; i < 4; i++)
        {
            float s = Until(() => l[i].walkToTarget);
            Near(Gap(l, i - 1, 1.5f, .5f), s - t);
            t = s;
        }
        // Unity's equality makes a destroyed mission compare equal to null, so this waits until
        // the mission is destroyed.
        Until(() => m == null);
        // Boarded passengers end at scale zero on the bus door, and n becomes POI. The reward is
        // 50, and getOffList holds the same passengers.
        Assert.All(l, p => Assert.True(p.transform.localScale == Vector3.zero && p.transform.position == P("Bus/Door")));
        Run("frames 20");
        Assert.Equal("POI", n);
        Assert.False(Shown("OpenBusDoor"));
        Assert.False(Get<SoundsStmosphere>("Crowd").isDoorOpen);
        Assert.Equal("+50", Get<Text>("RewardText").text);
        Assert.Equal(money + 50, User.money);
        Assert.Equal(l, B.getOffList.OrderBy(p => p.walkTime));
        Assert.False(R.iswin);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EmptyStopsEndAfterTwoSecondsAndTheLastWins()
    {
        Start(0);
        BusParkMission m = M(1);
        Park(1);
        float t = Time.time;
        // With no passengers, boarding ends 2 seconds after parking, giving PI without O; parking
        // at Stop2, the last stop, wins.
        Near(2, Until(() => m == null) - t);
        Assert.Equal("PI", n);
        Assert.False(R.iswin);
        Park(2, 250);
        Assert.True(R.iswin);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RidersGetOffOneByOneAtTheNextStop()
    {
        Start();
        Park(1);
        float t = Time.time;
        // Skip at Stop1 makes O arrive 2.5 seconds after parking.
        Run("click Skip");
        Near(2.5f, Until(() => n.Contains("O")) - t);
        List<DancePeople> l = B.getOffList;
        Run("set Bus position 0,0,50");
        Park(2);
        t = Time.time;
        Run("frames 18");
        Assert.True(Shown("OpenBackDoor"));
        // At the next stop each wait is 2 seconds with a 0.75 floor, and each rider appears at the
        // door at full scale.
        for (int i = 1; i < 4; i++)
        {
            float s = Until(() => l[i].walkToTarget);
            Near(Gap(l, i - 1, 2, .75f), s - t);
            Assert.True(Vector3.Distance(l[i].transform.position, P("Bus/Door")) < 0.1f && l[i].transform.localScale == Vector3.one);
            t = s;
        }
        // Six frames after the last gap the bus asks for a skip; Skip then brings the second O one
        // second after that gap.
        float gap = Gap(l, 3, 2, .75f);
        Run("frames " + (int)(gap * 60 + 6));
        Assert.True(B.NeedSkip());
        Run("click Skip");
        Near(gap + 1, Until(() => n.Count(c => c == 'O') == 2) - t);
        Run("frames 70");
        Assert.Equal(2, n.Count(c => c == 'O'));
        // Every rider ends on one of Stop2's three OffSpot positions.
        Vector3[] off = Enumerable.Range(0, 3).Select(i => P("Stop2/OffSpot" + i)).ToArray();
        Assert.All(l, p => Assert.Contains(off, v => v == p.transform.position));
        Assert.False(Shown("OpenBackDoor"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SkipEndsBoardingAndGettingOffAtOnce()
    {
        Start();
        Park(1);
        List<DancePeople> l = M(1).getInList.ToList();
        Run("frames 30", "click Skip");
        // A late NextPeople after Skip must not release anyone again.
        Host.Send(Find("Stop1/ParkArea"), "NextPeople");
        Run("frames 1");
        Assert.All(l, p => Assert.True(!p.walkToTarget && p.transform.localScale == Vector3.zero && p.transform.position == P("Bus/Door")));
        Assert.Equal("PI", n);
        Run("frames 120", "set Bus position 0,0,50");
        Vector3[] off = Enumerable.Range(0, 3).Select(i => P("Stop2/OffSpot" + i)).ToArray();
        Park(2);
        Run("frames 30", "click Skip", "frames 61", "click Skip", "frames 61");
        Assert.All(l, p => Assert.True(!p.walkToTarget && p.transform.localScale == Vector3.one && off.Any(v => v == p.transform.position)));
        Assert.Equal("PIOPIO", n);
        Assert.True(R.iswin);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CompletedAdSkipsToTheNextLevelOnce()
    {
        SDKManager.Instance().MakeRewardedAdAvailable(true);
        Open("ingameDay");
        // With a rewarded ad available, the skip buttons move to level 2, unlock it and go through
        // Loading into ingameDay.
        Run("click SkipLevel/SkipButton1", "click SkipLevel/SkipButton2", "frames 1");
        Assert.Equal(2, User.nowlevel);
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal("Loading", Application.loadedLevelName);
        Run("frames 61");
        Assert.Equal("ingameDay", Application.loadedLevelName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SkipLevelHiddenOnLastOrUnlockedLevelAndNoAdDialog()
    {
        Open("ingameDay");
        // Without an ad, SkipButton1 shows the noAdsAvailable message and the level stays 1. That
        // button is hidden on level 40, and SkipButton2 is hidden once level 2 is unlocked.
        Run("click SkipLevel/SkipButton1");
        Assert.Equal(WatchAdToUnlockItem.noAdsAvailable, Get<Text>("InfoWindows/Message").text);
        Assert.Equal(1, User.nowlevel);
        User.nowlevel = 40;
        Open("ingameDay");
        Assert.False(Find("SkipLevel/SkipButton1").activeSelf);
        User.nowlevel = 1;
        Main.Sington().GetNowLevelData(2).isunlcok = true;
        Open("ingameDay");
        Assert.False(Find("SkipLevel/SkipButton2").activeSelf);
    }

    [Fact]
    public void RewardMultiplyCountsUpFourThousand()
    {
        Open("ingameDay");
        int money = User.money;
        // After 30 frames the total is still counting between 1001 and 4999. After 70 frames it
        // shows 5000, 4000 has been credited and the button is hidden.
        Run("click RewardMultiply", "frames 30");
        Assert.InRange(int.Parse(Get<Text>("TotalMoney").text), 1001, 4999);
        Run("frames 40");
        Assert.Equal("5000", Get<Text>("TotalMoney").text);
        Assert.Equal(money + 4000, User.money);
        Assert.Equal("+4000", Get<Text>("RewardText").text);
        Assert.False(Shown("RewardMultiply"));
        Assert.Empty(Host.Exceptions);
    }
}
