/*
 * Drives the ingameDay scene through the Game base class's Open, Run, Get and Find helpers and
 * checks its small components one at a time. These include the bus ride triggers, a
 * collider-filtered activation trigger, station doors, special-area registration with the game
 * rule, a guard's walk cycle, a transform tracker, road points and lamps, cameras, a pulsing
 * material and a wireframe toggle. Each test opens the scene, sends messages or simulated input,
 * advances frames and then asserts on component state. Most tests end by requiring that Host
 * recorded no exceptions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScenePartTests : Game
{
    /// <summary>
    /// Observer whose two handlers share the names of the notifications it subscribes to; both
    /// append every notification they receive, so the test can check order, names and payloads.
    /// </summary>
    class Obs : MonoBehaviour
    {
        public List<NotificationCenter.Notification> N = new List<NotificationCenter.Notification>();
        void RideCar(NotificationCenter.Notification n) { N.Add(n); }
        void UnRideCar(NotificationCenter.Notification n) { N.Add(n); }
    }

    /// <summary>
    /// Plain GameObject.Find, which returns null when nothing matches; used where absence is
    /// expected, because the Find helper throws ArgumentException for a path it cannot resolve, as
    /// the lamp test asserts.
    /// </summary>
    static GameObject F(string p) { return GameObject.Find(p); }
    /// <summary>
    /// Allows 0.02 either side, so Near(90, 90.015) passes and Near(90, 90.03) fails.
    /// </summary>
    static void Near(float e, float a) { Assert.InRange(a, e - 0.02f, e + 0.02f); }
    /// <summary>
    /// Positions must lie within 0.01 units of each other; the failure message shows the actual
    /// value, then the expected one.
    /// </summary>
    static void Near(Vector3 e, Vector3 a) { Assert.True(Vector3.Distance(e, a) < 0.01f, a + " vs " + e); }

    [Fact]
    public void RideTriggersRideAndGetOff()
    {
        Open("ingameDay");
        Obs o = new GameObject("O").AddComponent<Obs>();
        NotificationCenter.DefaultCenter.AddObserver(o, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(o, "UnRideCar");
        VehicleController v = Get<VehicleController>("Bus");
        RideTriger r = Get<RideTriger>("RideTrigger");
        GoUpTriger g = Get<GoUpTriger>("GoUpTrigger");
        // With neither trigger holding anyone, V for 65 frames must post nothing and leave the
        // vehicle unusable.
        Run("key V", "frames 65");
        Assert.False(v.isCanUse);
        Assert.Empty(o.N);
        // Entering the bus's ParkCube into both triggers sets their havePeople flags, after which
        // V starts a ride.
        Run("send RideTrigger OnTriggerEnter Bus/ParkCube", "send GoUpTrigger OnTriggerEnter Bus/ParkCube");
        Assert.True(r.havePeople && g.havePeople);
        // At 30 frames into the ride the fade image is over 40% opaque and the ride sound is
        // playing, yet no notification has gone out; notifications arrive only after 35 more
        // frames, when the vehicle becomes usable.
        Run("key V", "frames 30");
        Assert.True(Get<UnityEngine.UI.Image>("FadeEffect").color.a > 0.4f);
        Assert.True(Find("MasterAudio/Ride").GetComponent<AudioSource>().isPlaying);
        Assert.False(v.isCanUse);
        Assert.Empty(o.N);
        Run("frames 35");
        Assert.True(v.isCanUse);
        // Each trigger posts one RideCar notification whose data holds the trigger itself under
        // the key RideCar, with RideTrigger first.
        Assert.Equal(new object[] { Get<RideTriger>("RideTrigger"), Get<GoUpTriger>("GoUpTrigger") },
            o.N.Select(n => n.data["RideCar"]));
        Assert.All(o.N, n => Assert.Equal("RideCar", n.name));
        o.N.Clear();
        // Key C reverses the ride, giving exactly two UnRideCar notifications and leaving the
        // vehicle unusable.
        Run("key C", "frames 65");
        Assert.False(v.isCanUse);
        Assert.Equal(new[] { "UnRideCar", "UnRideCar" }, o.N.Select(n => n.name));
        // Once both triggers lose the cube, V must post nothing more, so the count stays at the
        // two UnRideCar notifications.
        Run("send RideTrigger OnTriggerExit Bus/ParkCube", "send GoUpTrigger OnTriggerExit Bus/ParkCube");
        Assert.False(r.havePeople || g.havePeople);
        Run("key V", "frames 65");
        Assert.False(v.isCanUse);
        Assert.Equal(2, o.N.Count);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ActiveTriggerShowsTargetForMatchingCollider()
    {
        Open("ingameDay");
        GameObject sign = Find("StopSign");
        Assert.False(sign.activeSelf);
        // The ParkCube does not pass the trigger's filter, so the sign stays hidden; only
        // BarrierCar's body shows it.
        Run("send ActiveTrigger OnTriggerEnter Bus/ParkCube");
        Assert.False(sign.activeSelf);
        Run("send ActiveTrigger OnTriggerEnter BarrierCar/carBody");
        Assert.True(sign.activeSelf);
        // An exit by a non-matching collider is ignored, while the exit of the matching body hides
        // the sign again.
        Run("send ActiveTrigger OnTriggerExit Bus/ParkCube");
        Assert.True(sign.activeSelf);
        Run("send ActiveTrigger OnTriggerExit BarrierCar/carBody");
        Assert.False(sign.activeSelf);
        // The matching body is rejected while its collider is a trigger.
        Run("set BarrierCar/carBody isTrigger true", "send ActiveTrigger OnTriggerEnter BarrierCar/carBody");
        Assert.False(sign.activeSelf);
        Run("set BarrierCar/carBody isTrigger false");
        // Moving the car to layer 5 also stops it from showing the sign.
        Find("BarrierCar").layer = 5;
        Run("send ActiveTrigger OnTriggerEnter BarrierCar/carBody");
        Assert.False(sign.activeSelf);
        // A freshly added ObjectActiveTrigger with nothing configured ends up disabled.
        Assert.False(new GameObject("T").AddComponent<ObjectActiveTrigger>().enabled);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void StationDoorMovesUpAndOpensDoors()
    {
        Open("ingameDay");
        // The door trigger sits under Station, and entering the bus into it shows both sibling
        // doors within 20 frames.
        Assert.Equal(Find("Station").transform, Find("Station/StationDoor").transform.parent);
        Assert.False(Shown("Station/DoorLeft") || Shown("Station/DoorRight"));
        Run("send Station/StationDoor OnTriggerEnter Bus/ParkCube", "frames 20");
        Assert.True(Shown("Station/DoorLeft") && Shown("Station/DoorRight"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void SpecialAreaRegistersAndRetries()
    {
        Open("ingameDay");
        CarParkGameRule rule = Get<CarParkGameRule>("GameRule");
        SpecialArea a = Get<SpecialArea>("Tunnel");
        // The Tunnel area is registered with the rule after load and removes itself when it is
        // deactivated.
        Assert.Equal(new[] { a }, rule.specialViews);
        a.gameObject.SetActive(false);
        Assert.Empty(rule.specialViews);
        // With the static instance cleared, re-enabling the area cannot register it, and the list
        // is still empty after 12 frames. Once the instance is restored, registration succeeds
        // within 6 frames, so the area keeps retrying.
        CarParkGameRule.instanse = null;
        a.gameObject.SetActive(true);
        Run("frames 12");
        Assert.Empty(rule.specialViews);
        CarParkGameRule.instanse = rule;
        Run("frames 6");
        Assert.Equal(new[] { a }, rule.specialViews);
    }

    [Fact]
    public void GuardWalksWaitsAndWalksBack()
    {
        Open("ingameDay");
        SwatSimpleAi g = Get<SwatSimpleAi>("Guard");
        DancePeople p = g.targetPeople;
        // A random interval of 0.1 to 0.2 keeps waits short, yet the guard still must not walk
        // during the first 59 frames.
        g.randomIntervalVector = new Vector2(0.1f, 0.2f);
        Run("frames 59");
        Assert.False(p.walkToTarget);
        // n counts frames across both loops: the first gives up at 130 and the second at 400 in
        // total, so a guard that never starts or never stops ends the loops and then fails the
        // position check instead of hanging.
        int n = 0;
        while (!p.walkToTarget && n++ < 130) Host.Frame();
        while (p.walkToTarget && n++ < 400) Host.Frame();
        Near(new Vector3(-10, 0, 6), p.transform.position);
        // After arriving at (-10,0,6) the guard stays put for at least 58 frames, then within 200
        // frames is back at (-10,0,0).
        Run("frames 58");
        Assert.False(p.walkToTarget);
        Run("frames 200");
        Near(new Vector3(-10, 0, 0), p.transform.position);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TrackerFollowsBusWithFlags()
    {
        Open("ingameDay");
        // Parenting under a Station turned 30 degrees about Y makes world and local results
        // differ.
        Find("Tracker").transform.SetParent(Find("Station").transform);
        // With rotation flag 0,1,0 only yaw is followed: the bus's 10-degree pitch is dropped and
        // the yaw becomes 90. The position takes the bus's x and z while y stays 0.
        Run("set Station rotation 0,30,0", "set Bus position 3,2,5", "set Bus rotation 10,90,0", "set Tracker trackRotationFlag 0,1,0", "frames 1");
        Transform t = Find("Tracker").transform;
        Near(new Vector3(3, 0, 5), t.position);
        Near(90, t.rotation.eulerAngles.y);
        Near(0, t.rotation.eulerAngles.x);
        // In local space the same values land in localPosition and localRotation, so the world yaw
        // becomes 30 + 90 = 120.
        Run("set Tracker trackPositionUseLocalSpace true", "set Tracker trackRotationUseLocalSpace true", "frames 1");
        Near(new Vector3(3, 0, 5), t.localPosition);
        Near(90, t.localRotation.eulerAngles.y);
        Near(120, t.rotation.eulerAngles.y);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void LampSetParentReplaceRoadPoints()
    {
        Host.LoadScene("ingameDay");
        // After RoadPoint1 and RoadPoint3 trigger each other, both point to RoadPoint2 as next.
        Run("send RoadPoint1 OnTriggerEnter RoadPoint3", "send RoadPoint3 OnTriggerEnter RoadPoint1");
        Assert.Equal(Get<RoadPoint>("RoadPoint2"), Get<RoadPoint>("RoadPoint1").next);
        Assert.Equal(Get<RoadPoint>("RoadPoint2"), Get<RoadPoint>("RoadPoint3").next);
        Assert.NotNull(Find("Holder/Attached"));
        // After both points are disabled and one frame runs, the test expects the following.
        // RoadPoint1 no longer resolves while RoadPoint3 still does, RoadPoint2 and Placeholder
        // are gone, a Tree clone stands at (10,0,10), and Attached has lost its parent.
        Find("RoadPoint1").SetActive(false);
        Find("RoadPoint3").SetActive(false);
        Run("frames 1");
        Assert.Throws<System.ArgumentException>(() => Find("RoadPoint1"));
        Assert.NotNull(Find("RoadPoint3"));
        Assert.Null(F("RoadPoint2"));
        Assert.Null(F("Placeholder"));
        Assert.Equal(new Vector3(10, 0, 10), F("Tree(Clone)").transform.position);
        Assert.Null(Find("Attached").transform.parent);
        Projector l = Get<Projector>("Lamp");
        Assert.False(l.enabled);
        // The lamp's projector is enabled by OnBecameVisible and disabled by OnBecameInvisible.
        Run("send Lamp OnBecameVisible");
        Assert.True(l.enabled);
        Run("send Lamp OnBecameInvisible");
        Assert.False(l.enabled);
        // Awake on a component added under an inactive parent runs only when that parent becomes
        // active, so activating H is what lets initInAwake detach C.
        GameObject h = new GameObject("H");
        h.SetActive(false);
        GameObject c = new GameObject("C");
        c.transform.parent = h.transform;
        c.AddComponent<SetParent>().initInAwake = true;
        h.SetActive(true);
        Assert.Null(c.transform.parent);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void CamerasTurnOrbitZoomAndMove()
    {
        Open("ingameDay", 60);
        Near(10, Find("Rotator").transform.rotation.eulerAngles.y);
        CameraRotation o = Get<CameraRotation>("OrbitCamera");
        // A drag of 50 by 20 gives X 10 and Y 4, one fifth of each axis, and the rotation is yaw
        // 10 applied after pitch 4.
        Run("gui drag 50 20", "frames 1");
        Assert.Equal((10f, 4f), (o.X, o.Y));
        Assert.Equal(Quaternion.Euler(0, 10, 0) * Quaternion.Euler(4, 0, 0), o.transform.rotation);
        // A drag of -100 by 1000 gives X = 10 - 20 = -10, wrapped to 350, and Y = 4 + 200, clamped
        // to 60.
        Run("gui drag -100 1000", "frames 1");
        Assert.Equal((350f, 60f), (o.X, o.Y));
        // Dragging by -1000 clamps Y at its lower bound of -10, and three scroll steps bring the
        // orbit scale to about 1.0306.
        Run("gui drag 0 -1000", "frames 1", "gui scroll 3", "frames 1");
        Assert.Equal(-10f, o.Y);
        Near(1.0306f, o.transform.localScale.x);
        Transform cam = Find("Main Camera").transform;
        Assert.Equal(new Vector3(0, 2, -5), cam.localPosition);
        cam.localPosition = new Vector3(1, 1, 1);
        // ReadTarget copies the camera's current local position into targetPosition.
        Run("menu CarCameraInfo ReadTarget");
        Assert.Equal(new Vector3(1, 1, 1), Get<ShowCarCameraInfo>("CarCameraInfo").targetPosition);
        Run("set CarCameraInfo targetPosition 0,2,-5");
        cam.localPosition = new Vector3(4, 4, 4);
        // Re-enabling CarCameraInfo starts moving the camera back to targetPosition; it is still
        // away from it after 15 frames and exactly on it after 31.
        Find("CarCameraInfo").SetActive(false);
        Find("CarCameraInfo").SetActive(true);
        Run("frames 15");
        Assert.NotEqual(new Vector3(0, 2, -5), cam.localPosition);
        Run("frames 16");
        Assert.Equal(new Vector3(0, 2, -5), cam.localPosition);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PaiPulsesAndDrawsGizmo()
    {
        Open("ingameDay");
        // The material colour is sampled every 48 frames: red 0.5, then red 1, then green 0.5.
        Material m = Get<Pai>("Pai").mat;
        Run("frames 48");
        Near(0.5f, m.color.r);
        Run("frames 48");
        Near(1, m.color.r);
        Run("frames 48");
        Near(0.5f, m.color.g);
        // OnDrawGizmos logs a yellow sphere of radius 5 at the origin.
        Run("send Pai OnDrawGizmos");
        Assert.True(Logged("DrawSphere (0, 0, 0) radius 5 " + Color.yellow));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WireframeToggleAndShaderLevel()
    {
        Open("ingameDay");
        MeshRenderer w = Get<MeshRenderer>("Wireframe"), c = Get<MeshRenderer>("Wireframe/WireChild");
        // Each click toggles the renderers of Wireframe and its child together.
        Run("gui click Wireframe", "frames 1");
        Assert.False(w.enabled || c.enabled);
        Run("gui click Wireframe", "frames 1");
        Assert.True(w.enabled && c.enabled);
        // Resetting the host and re-registering scenes comes before lowering the shader level to
        // 30; the reopened scene then has Wireframe inactive.
        Host.Reset();
        Scenes.Register();
        SystemInfo.graphicsShaderLevel = 30;
        Open("ingameDay");
        Assert.False(Find("Wireframe").activeSelf);
        Assert.Empty(Host.Exceptions);
    }
}
