/*
 * Checks the save records, the money helpers, Curvy position and range clamping, transform pose
 * copying, the animated number counter and the garage item list. Record checks go through Main's
 * singleton and the GameDataEditor records: a field is changed, the record is fetched again by
 * key, and the re-read values and the PlayerPrefs entries must match. The counter checks drive
 * TextChangeAnimation on the TotalMoney object, either through the reward button or through direct
 * ChangeNum calls, then read the Text it writes after a set number of frames.
 */
using System.Linq;
using FluffyUnderware.Curvy;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FluffyUnderware.Curvy.CurvyRange;

public class DataTests : Game
{
    [Fact]
    public void UserDataSavesEachFieldAndResets()
    {
        var u = User;
        // Every settable property of the user record, 18 in all; each is expected to be saved
        // under a PlayerPrefs key made of UserData_ and the property name.
        var f = typeof(GDEUserDataData).GetProperties().Where(p => p.GetSetMethod() != null).ToArray();
        Assert.Equal(18, f.Length);
        var org = f.Select(p => p.GetValue(u)).ToArray();
        void Change()
        {
            // Bools flip, ints gain 7, floats gain 0.5 and anything else gets x appended, so each
            // field moves off its starting value.
            foreach (var p in f) p.SetValue(u, p.GetValue(u) switch { bool b => !b, int i => i + 7, float x => x + .5f, var s => s + "x" });
        }
        void Check(bool changed)
        {
            // A fresh fetch through Main must see the same values as the record held in u.
            var n = User;
            for (int i = 0; i < f.Length; i++)
            {
                Assert.Equal(changed, PlayerPrefs.HasKey("UserData_" + f[i].Name));
                Assert.Equal(changed, !org[i].Equals(f[i].GetValue(u)));
                Assert.Equal(f[i].GetValue(u), f[i].GetValue(n));
            }
        }
        Change();
        Check(true);
        // Each property has its own Reset_ method, found by name through reflection; after all of
        // them have run, no key remains and every value is back at its start.
        foreach (var p in f) typeof(GDEUserDataData).GetMethod("Reset_" + p.Name).Invoke(u, null);
        Check(false);
        Change();
        u.ResetAll();
        Check(false);
    }

    [Fact]
    public void MainReadsRecordsAndAdjustsMoney()
    {
        var m = Main.Sington();
        // Level 41 has no record, so GetNowLevelData gives null.
        Assert.Equal("level3", m.GetNowLevelData(3).Key);
        Assert.Null(m.GetNowLevelData(41));
        Assert.Equal("UserData", m.GetUserData().Key);
        Assert.Equal(Enumerable.Range(1, 8).Select(i => "car" + i), m.GetKeysBySchema("Car"));
        // Money starts at 5000 here: 5000 + 300 - 1000 = 4300, and the new total is saved to
        // PlayerPrefs at once.
        Main.EarnMoney(300);
        Main.AdjustMoney(-1000, false);
        Assert.Equal(4300, User.money);
        Assert.Equal(4300, PlayerPrefs.GetInt("UserData_money"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void RecordsSaveChangesAndListsLoadOwnState()
    {
        var d = Main.Sington().GetGameDate();
        d.TryGetCustom("car2", out GDECarData c);
        d.TryGetCustom("car2_wheel2", out GDEItemData w);
        c.isunlcok = true;
        c.currentLevel = 2;
        c.nowpaint = c.temppaint = c.paint_list[1];
        c.nowwheel = c.tempwheel = c.wheel_list[1];
        w.isunlcok = true;
        Main.Sington().GetNowLevelData(3).isunlcok = true;
        // Fetching car2 again by key must return the changed state, with the current and temporary
        // choices being the list entries themselves.
        d.TryGetCustom("car2", out GDECarData n);
        Assert.True(n.isunlcok);
        Assert.Equal(2, n.currentLevel);
        Assert.Equal("car2_paint2", n.nowpaint.Key);
        Assert.Same(n.paint_list[1], n.nowpaint);
        Assert.Same(n.paint_list[1], n.temppaint);
        Assert.Same(n.wheel_list[1], n.nowwheel);
        Assert.Same(n.wheel_list[1], n.tempwheel);
        Assert.Equal(new[] { true, false }, n.paint_list.Select(i => i.isunlcok));
        // Both wheels read unlocked because car2_wheel2 was unlocked through its own record; the
        // second paint was never unlocked.
        Assert.Equal(new[] { true, true }, n.wheel_list.Select(i => i.isunlcok));
        Assert.True(Main.Sington().GetNowLevelData(3).isunlcok);
        Assert.False(Main.Sington().GetNowLevelData(4).isunlcok);
    }

    [Fact]
    public void CurvyKeepsPositionsAndRangesInBounds()
    {
        // Relative positions clamp to 0..1 and direction becomes -1 or 1: 1.5 becomes 1, a
        // direction of 0 gives -1, a position of -2 gives 0 and a direction of 7 gives 1.
        var r = new CurvyVectorRelative(1.5f, 0);
        Assert.Equal((1f, -1), (r.Position, r.Direction));
        r.Position = -2;
        r.Direction = 7;
        Assert.Equal((0f, 1), (r.Position, r.Direction));
        // An absolute position clamps to the given length: 30 on a length of 20 becomes 20;
        // Relative() turns that into 1, and after Absolute(50) a position of 70 clamps to 50.
        var v = new CurvyVector(30, -3, 20);
        Assert.Equal((20f, -1), (v.Position, v.Direction));
        v.Relative();
        Assert.Equal(1, v.Position);
        v.Absolute(50);
        v.Position = 70;
        Assert.Equal(50, v.Position);
        Assert.Equal(1, new CurvyVector(2, 1).Position);
        void R(CurvyRange x, float from, float to) { Assert.Equal((from, to), (x.From, x.To)); }
        // Relative bounds clamp to 0..1 and an end below the start is raised to it: (.8, .3)
        // becomes (.8, .8) and (-1, 3) becomes (0, 1); NonLinear(2, 5) clamps to (1, 1), while
        // absolute bounds stay as given.
        R(Relative(.8f, .3f), .8f, .8f);
        R(Relative(-1, 3), 0, 1);
        R(NonLinear(2, 5), 1, 1);
        R(Absolute(5, 8), 5, 8);
        // Validate(30) clamps an absolute range to the length: -2..50 becomes 0..30, while 5..8
        // already fits.
        var a = new CurvyRange(RangeMode.Absolute, -2, 50);
        a.Validate(30);
        R(a, 0, 30);
        a = new CurvyRange(RangeMode.Absolute, 5, 8);
        a.Validate(30);
        R(a, 5, 8);
        // Equality needs the same mode and both bounds; another mode, bound, type or null is
        // unequal, and equal ranges hash alike.
        Assert.True(Relative(.2f, .6f).Equals((object)Relative(.2f, .6f)));
        Assert.Equal(Relative(.2f, .6f).GetHashCode(), Relative(.2f, .6f).GetHashCode());
        Assert.False(Relative(.2f, .6f).Equals(NonLinear(.2f, .6f)));
        Assert.False(Relative(.2f, .6f).Equals(Relative(.2f, .7f)));
        Assert.False(Relative(.2f, .6f).Equals("x"));
        Assert.False(Relative(.2f, .6f).Equals((object)null));
    }

    [Fact]
    public void TransformInfoMovesWorldPose()
    {
        Transform T(Transform p, float x, float yaw)
        {
            var t = new GameObject("t").transform;
            t.SetParent(p);
            t.localPosition = new Vector3(x, 1, 2);
            t.localRotation = Quaternion.Euler(10, yaw, 0);
            return t;
        }
        // a and b sit under parents with different positions and yaws, so b matches a only if
        // TransformInfo copies the pose in world space.
        Transform a = T(T(null, 3, 90), 1, 30), b = T(T(null, -4, 45), 0, 0);
        var i = new TransformInfo();
        i.SaveInfo(a);
        i.LoadInfo(b);
        Assert.True(Vector3.Distance(a.position, b.position) < 1e-3f);
        Assert.True(Quaternion.Angle(a.rotation, b.rotation) < .1f);
    }

    [Fact]
    public void RewardCountsTotalUpWithSound()
    {
        Open("ingameDay");
        // Turns on the Count sound and thousands separators and sets changeTime to 2 before the
        // reward tap.
        Run("set TotalMoney soundName Count", "set TotalMoney separatedNumber True", "set TotalMoney changeTime 2", "click RewardMultiply", "frames 90");
        var s = Get<AudioSource>("MasterAudio/Count");
        // After 90 frames the count is near 4000 and the sound plays; by 121 frames it shows
        // 5,000, the sound has stopped and money is 9000, the starting 5000 plus 4000.
        Assert.InRange(Get<TextChangeAnimation>("TotalMoney").currentNum, 3900, 4100);
        Assert.True(s.isPlaying);
        Run("frames 31");
        Assert.Equal("5,000", Get<Text>("TotalMoney").text);
        Assert.False(s.isPlaying);
        Assert.Equal(9000, User.money);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CountBySpeedDownEndsOnceOnMovedTarget()
    {
        Open("ingameDay");
        var t = Get<TextChangeAnimation>("TotalMoney");
        int e = 0;
        // With isSpeedIncrease set and a speed of -600 the counter steps down toward 905; five
        // frames in it reads 950.
        t.isSpeedIncrease = true;
        t.speed = -600;
        t.ChangeNum(905, () => e++);
        Run("frames 5");
        Assert.Equal("950", Get<Text>("TotalMoney").text);
        // Moving the target to 897 mid-count still ends the count once: the callback given with
        // 905 fires a single time and not again in later frames.
        t.ChangeNum(897);
        Run("frames 12");
        Assert.Equal("897", Get<Text>("TotalMoney").text);
        Assert.Equal(1, e);
        Run("frames 5");
        Assert.Equal(1, e);
        // Grouping covers only the whole part; digits after the point stay ungrouped.
        Assert.Equal("1,234,567.891", TextChangeAnimation.ToSeparatedNumber("1234567.891"));
        Assert.Equal("123,456", TextChangeAnimation.ToSeparatedNumber("123456"));
    }

    [Fact]
    public void ChangeNumDuringTimedCountOnlyMovesTarget()
    {
        Open("ingameDay");
        Run("click RewardMultiply", "frames 30");
        // A new target during the timed reward count only retargets it; 61 frames after the tap
        // the text shows 9000 without separators, unlike the reward check, which turned them on.
        Get<TextChangeAnimation>("TotalMoney").ChangeNum(9000);
        Run("frames 31");
        Assert.Equal("9000", Get<Text>("TotalMoney").text);
    }

    [Fact]
    public void ItemListBuildsGathersAndSelectsTiles()
    {
        Open("Garage");
        var l = Get<ItemListCtrl>("ItemList");
        Main.Sington().GetGameDate().TryGetCustom("car1", out GDECarData c);
        l.CreatList(c.wheel_list);
        l.CreatList(c.paint_list);
        // Building the wheel list and then the paint list leaves the gathered tiles holding the
        // paint entries.
        Run("frames 1", "menu ItemList GetChildrenItemList");
        var b = l.itemButtonList;
        Assert.Equal(c.paint_list.Select(i => i.Key), b.Select(x => x.data.Key));
        // Tiles sit 90 apart starting at x = 50: 50, 140, 230.
        Assert.Equal(new[] { 50f, 140f, 230f }, b.Select(x => x.GetComponent<RectTransform>().anchoredPosition.x));
        Assert.All(b, x => Assert.Same(l.plane, x.transform.parent));
        Assert.Equal(c.paint_list.Select(i => !i.isunlcok), b.Select(x => x.carlock.gameObject.activeSelf));
        // Selecting by key enables the selected frame on that tile only and the unselected frame
        // on the rest.
        l.FreshSelect("car1_paint2");
        Assert.Equal(new[] { false, true, false }, b.Select(x => x.selectedFrame[0].enabled));
        Assert.Equal(new[] { true, false, true }, b.Select(x => x.unSelectFrame[0].enabled));
        // With copyobj cleared no new tiles are made: the two wheels relabel the first two tiles
        // and the third keeps car1_paint3.
        l.copyobj = null;
        l.CreatList(c.wheel_list);
        Assert.Equal(new[] { "car1_wheel1", "car1_wheel2", "car1_paint3" }, b.Select(x => x.data.Key));
        Assert.Empty(Host.Exceptions);
    }
}
