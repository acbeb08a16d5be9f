/*
 * Drives the day level through the example's text commands and checks the bus and its dashboard
 * against car state and input. Each test opens a scene, feeds values or taps through Run, advances
 * frames, then reads materials, gauge fills, light and blinker objects, audio sources or the
 * timescale. Most end by asserting that the host recorded no exception. All the static helpers
 * resolve objects by scene path through the shared Game lookups, and each test starts from the
 * host reset done in the Game constructor.
 */
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
public class DashboardTests : Game
{
    /// <summary>
    /// Slot 0 of sharedMaterials is the material asset the renderer shares, so Assert.Same on it
    /// tells whether two renderers use one material rather than separate ones.
    /// </summary>
    static Material Mat(string path) { return Get<MeshRenderer>(path).sharedMaterials[0]; }
    static string Tex(string path) { return Mat(path).GetTexture("_MainTex").name; }
    static float Fill(string path) { return Get<Image>("Dashboard/" + path).fillAmount; }
    /// <summary>
    /// activeSelf is only the object's own flag, so an object under an inactive parent still reads
    /// as on here.
    /// </summary>
    static bool On(string path) { return Find(path).activeSelf; }
    [Fact]
    public void BusWearsGaragePaintAndStats()
    {
        // Unlocking car1_paint3 in the save data first means choosing it in the paint tab and
        // pressing Play keeps it, instead of reverting as a locked preview does.
        Main.Sington().GetGameDate().TryGetCustom("car1_paint3", out GDEItemData green);
        green.isunlcok = true;
        Open("Garage");
        // One cash upgrade, then paint index 2 (car1_paint3) is chosen before Play.
        Run("click UpgradeTab", "click UpgradePanel/Upgrade", "click PaintTab", "drag PaintScroller 2", "frames 1", "click Play", "frames 1");
        Open("ingameDay");
        RCCCarControllerV2 car = Get<RCCCarControllerV2>("Bus");
        PartyBus bus = Get<PartyBus>("Bus");
        Assert.Equal("green", Tex("Bus/Body"));
        Assert.Equal("wheel_a", Tex("Bus/Wheels"));
        // The bus renderer uses PartyBus.body itself, while the barrier car keeps its own body and
        // wheel materials, so the garage paint must not reach it.
        Assert.Same(bus.body, Mat("Bus/Body"));
        Assert.Equal(new[] { 32f, 90f }, new[] { car.steerAngle, car.maxspeed });
        Assert.NotSame(bus.body, Mat("BarrierCar/carBody"));
        Assert.NotSame(bus.wheel, Mat("BarrierCar/carWheels"));
        Assert.NotEqual("green", Tex("BarrierCar/carBody"));
        Assert.Equal("wheel_b", Tex("BarrierCar/carWheels"));
        WheelCollider[] w = { car.FrontLeftWheelCollider, car.FrontRightWheelCollider, car.RearLeftWheelCollider, car.RearRightWheelCollider };
        // Holding Jump raises forward friction stiffness to 3 on all four wheel colliders and
        // releasing it restores 1.75; one frame is enough for each change.
        Run("hold Jump", "frames 1");
        Assert.All(w, c => Assert.Equal(3f, c.forwardFriction.stiffness));
        Run("release Jump", "frames 1");
        Assert.All(w, c => Assert.Equal(1.75f, c.forwardFriction.stiffness));
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void DashboardFollowsCarAndButtons()
    {
        Open("ingameDay");
        // HornDown without a HornUp keeps the horn looping; 30 frames pass before the gauges are
        // read.
        Run("set Bus speed 42.5", "set Bus EngineRPM 3000", "set Bus SteeringWheenAngleDegree 20", "click Dashboard/HornDown",
            "click Dashboard/LeftSignal", "click Dashboard/HeadLight", "frames 30");
        Assert.Equal(0.375f, Fill("Speed"), 3);
        Assert.Equal(0.375f, Fill("Rpm"), 3);
        // A wheel angle of 20 is expected as 345 degrees, that is -15, because Unity reports euler
        // z in the range 0 to 360.
        Assert.Equal(345f, Find("Dashboard/SteeringWheel").transform.localRotation.eulerAngles.z, 1);
        AudioSource horn = Get<AudioSource>("Dashboard/Horn1"), turn = Get<AudioSource>("Dashboard/TurnSound");
        Assert.True(horn.isPlaying && horn.loop && turn.isPlaying && On("Dashboard/LeftBlinker") && !On("Dashboard/RightBlinker"));
        // In daytime the first HeadLight tap goes from off to low beam, with the bus lights at 0.5
        // and 1 intensity.
        Assert.True(On("Dashboard/LowBeam") && On("Bus/LowBeamLight") && !On("Bus/HighBeamLight") && !On("Dashboard/LightOff"));
        Assert.Equal(new[] { 0.5f, 1f }, new[] { Get<Light>("Bus/LowBeamLight").intensity, Get<Light>("Bus/HighBeamLight").intensity });
        // Horn released, left signal toggled off, headlights stepped to high beam, and the cockpit
        // view hides the body mesh and shows the compartment.
        Run("click Dashboard/HornUp", "click Dashboard/LeftSignal", "click Dashboard/HeadLight", "click Dashboard/CockpitView", "frames 1");
        Assert.False(horn.loop);
        Assert.False(turn.isPlaying || On("Dashboard/LeftBlinker"));
        Assert.True(On("Dashboard/HighBeam") && On("Bus/HighBeamLight") && !On("Bus/LowBeamLight"));
        Assert.True(!Get<MeshRenderer>("Bus/Body").enabled && On("Bus/Compartment"));
        // A third HeadLight tap wraps to off; Hazard after RightSignal shows the both-blinker icon
        // in place of the right one, and OutsideView undoes the cockpit view.
        Run("click Dashboard/HeadLight", "click Dashboard/RightSignal", "click Dashboard/Hazard", "click Dashboard/OutsideView", "frames 60");
        Assert.False(horn.isPlaying);
        Assert.True(On("Dashboard/LightOff") && !On("Bus/HighBeamLight") && !On("Bus/LowBeamLight"));
        Assert.True(turn.isPlaying && On("Dashboard/BothBlinker") && !On("Dashboard/RightBlinker"));
        Assert.True(Get<MeshRenderer>("Bus/Body").enabled && !On("Bus/Compartment"));
        // Setting the win flag must silence the turn sound within a frame even though the hazard
        // is still on.
        Run("set GameRule iswin True", "frames 1");
        Assert.False(turn.isPlaying);
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void DashboardWithoutHornsStillTurnsTheWheel()
    {
        Open("ingameDay");
        // With an empty horn array HornDown has no source to play, yet the steering wheel must
        // still follow the bus.
        Get<VehicleDetailControl>("Dashboard").carHorns = new AudioSource[0];
        Run("set Bus SteeringWheenAngleDegree 20", "click Dashboard/HornDown", "frames 30");
        Assert.Equal(345f, Find("Dashboard/SteeringWheel").transform.localRotation.eulerAngles.z, 1);
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void RpmCappedWhileReversing()
    {
        Open("ingameDay");
        // The expected fills are rpm/8000: 2000 gives 0.25 and 5000 gives 0.625, but at full
        // reverse input (-1) 5000 still reads 0.375, capped at 3000; a reverse input of -0.04 does
        // not bring the cap in.
        Run("set Bus EngineRPM 5000", "set Bus motorInput -1", "frames 1");
        Assert.Equal(0.375f, Fill("Rpm"), 3);
        Run("set Bus EngineRPM 2000", "frames 1");
        Assert.Equal(0.25f, Fill("Rpm"), 3);
        Run("set Bus EngineRPM 5000", "set Bus motorInput -0.04", "frames 1");
        Assert.Equal(0.625f, Fill("Rpm"), 3);
    }
    [Fact]
    public void NightShowsNoneAsLowBeam()
    {
        // Set before the scene opens so the level starts at night, where headlights begin on low
        // beam at three times the daytime intensities (1.5 and 3 against 0.5 and 1).
        User.isDayTime = false;
        Open("ingameDay");
        Assert.True(On("Dashboard/LowBeam") && On("Bus/LowBeamLight") && !On("Dashboard/LightOff"));
        Assert.Equal(new[] { 1.5f, 3f }, new[] { Get<Light>("Bus/LowBeamLight").intensity, Get<Light>("Bus/HighBeamLight").intensity });
        Run("click Dashboard/HeadLight");
        Assert.True(On("Dashboard/HighBeam") && On("Bus/HighBeamLight"));
        // At night the second tap returns to low beam; the off state is skipped.
        Run("click Dashboard/HeadLight");
        Assert.True(On("Dashboard/LowBeam") && On("Bus/LowBeamLight") && !On("Dashboard/LightOff"));
    }
    [Fact]
    public void SkidSoundHoldsLoudestWhileBraking()
    {
        Open("ingameDay");
        AudioSource s = Get<AudioSource>("SkidSound");
        // At volume 0.1 while braking the skid source stays silent; it is expected to be parented
        // to the bus.
        Run("set Bus SkidSoundVolume 0.1", "set Bus brakeInput True", "frames 1");
        Assert.Same(Find("Bus").transform, s.transform.parent);
        Assert.False(s.isPlaying);
        // The peak 0.6 stays as the source volume for at least 30 frames after the bus value falls
        // to 0.3 and braking ends; 31 frames later the source has stopped at volume 0.2.
        Run("set Bus SkidSoundVolume 0.6", "frames 1", "set Bus SkidSoundVolume 0.3", "set Bus brakeInput False", "frames 30");
        Assert.True(s.isPlaying);
        Assert.Equal(0.6f, s.volume);
        Run("frames 31");
        Assert.False(s.isPlaying);
        Assert.Equal(0.2f, s.volume);
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void CrowdFollowsDoorAndPlaysTwice()
    {
        Open("ingameDay");
        SoundsStmosphere c = Get<SoundsStmosphere>("Crowd");
        // Places the bus at the origin and fires the park trigger by hand; within 300 frames the
        // door opens and the crowd sound rises above 0.75.
        Run("set Bus position 0,0,0", "send Stop1/ParkArea/Center OnTriggerEnter Bus/ParkCube", "frames 300");
        Assert.True(c.isDoorOpen && c.humanSounds.isPlaying && c.humanSounds.volume > 0.75f);
        Run("frames 300");
        // After 300 more frames the door has closed, one get-on play was logged, two get-on clips
        // are in use and the crowd sound has faded under 0.1.
        Assert.True(Logged("CloseBusDoor"));
        Assert.Single(Host.Log.Where(l => l.StartsWith("PlayRandomGetOnSounds")));
        Assert.Equal(2, c.useGetOnBusSounds.Count);
        Assert.True(c.humanSounds.volume < 0.1f);
        Assert.Empty(Host.Exceptions);
    }
    [Fact]
    public void CrowdSoundsShuffle()
    {
        Open("ingameDay");
        SoundsStmosphere c = Get<SoundsStmosphere>("Crowd");
        // Two plays move two of the three get-off clips into the in-use list, leaving one in the
        // pool.
        c.PlayRandomGetOffSounds();
        c.PlayRandomGetOffSounds();
        Run("frames 90");
        Assert.Equal(2, c.useGetOffBusSounds.Count);
        AudioSource left = c.getOffBusSounds.Single();
        // After OpenBusDoor a third play takes the last pooled clip; 90 frames later only that
        // clip is still in use and the other two are back in the pool.
        c.OpenBusDoor();
        c.PlayRandomGetOffSounds();
        Assert.True(left.isPlaying);
        Run("frames 90");
        Assert.Single(c.useGetOffBusSounds);
        Assert.Equal(2, c.getOffBusSounds.Count);
    }
    [Fact]
    public void TipsAlternate()
    {
        Open("ingameDay", 260);
        Assert.True(Shown("Tips/Tip1") && !Shown("Tips/Tip2"));
        Run("frames 240");
        Assert.True(Shown("Tips/Tip2") && !Shown("Tips/Tip1"));
        // Repeats the Game constructor's reset and scene registration so the level can be opened
        // again in free mode, where neither tip shows.
        Host.Reset(); Scenes.Register();
        ModeInfo.GetSington().isFreeMode = true;
        Open("ingameDay", 260);
        Assert.False(Shown("Tips/Tip1") || Shown("Tips/Tip2"));
    }
    [Fact]
    public void TipPausesUntilTapAfterOneSecond()
    {
        Open("ingameDay");
        // The tip is spawned straight from Resources; a tap one frame in does not close it, and
        // the timescale stays 0 while it is up.
        GameObject tip = (GameObject)Object.Instantiate(Resources.Load("Garage_Tip"));
        Run("frames 1", "key Mouse0", "frames 50");
        Assert.Equal(0f, Time.timeScale);
        // Unity's bool conversion of an Object turns false once it is destroyed, so this checks
        // the tip still exists.
        Assert.True(tip);
        // A tap 61 frames after it appeared closes the tip and the timescale returns to 1.
        Run("frames 10", "key Mouse0", "frames 1");
        Assert.False(tip);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.Exceptions);
    }
}
