/*
 * xUnit tests that each build a fresh World, run engine frames and assert what the scripts
 * changed: buttons, detection, window order, explosion lifetime, camera, waypoints and the web
 * view. Static state carries from one test to the next, including inst, the input axes, Screen
 * size, the aim flag and game time. The assembly attribute keeps the tests from running in
 * parallel over that state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static GTAUIManager ui => GTAUIManager.inst;

    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs, so Debug.Log and gizmo output
    /// can be inspected, then restores it.
    /// </summary>
    static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        action();
        Console.SetOut(console);
        return printed.ToString();
    }

    static float Distance(CameraFollowChar follower) => Vector3.Distance(follower.transform.position, follower.target.position);

    [Fact]
    public void AICarDetectsAColliderOnItsMaskAheadOnly()
    {
        World world = new World();
        Engine.Run(1);
        Assert.True(world.aiCar.Detect);
        // Layer 9 gives bit 512, which shares no bit with the mask 256, so the obstacle no longer
        // counts.
        world.obstacle.layer = 9;
        Engine.Run(1);
        Assert.False(world.aiCar.Detect);
    }

    [Fact]
    public void EnabledWindowGoesInFrontAndCloseRemovesIt()
    {
        BaseWindow window = new World().window;
        // Toggling off and on resends OnEnable. The window's Canvas must then hold the single
        // highest sorting order, and the window must be the last BaseWindow under the HUD.
        window.enabled = false;
        window.enabled = true;
        int order = window.GetComponent<Canvas>().sortingOrder;
        Assert.Equal(order, Object.FindObjectsOfType<Canvas>().Max(c => c.sortingOrder));
        Assert.Single(Object.FindObjectsOfType<Canvas>(), c => c.sortingOrder == order);
        Assert.Same(window, window.transform.parent.GetComponentsInChildren<BaseWindow>().Last());
        // BindingFlags 36 is Instance (4) plus NonPublic (32), which reaches a non-public Close.
        typeof(BaseWindow).GetMethod("Close", (System.Reflection.BindingFlags)36).Invoke(window, null);
        // Destruction is queued, so a frame must pass before the window reads as false.
        Engine.Run(1);
        Assert.False(window);
    }

    [Fact]
    public void DestroyedBarrelSpawnsItsParticlesThereForTenSeconds()
    {
        World world = new World();
        world.barrel.transform.position = new Vector3(7, 1, 7);
        Object.Destroy(world.barrel.gameObject);
        Engine.Run(1);
        Transform explosion = Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == "Explosion(Clone)" && t.position.x == 7);
        // Counting from the destroy frame, 498 more frames reach 9.96 s and the explosion remains;
        // two more reach 10 s, and it must be gone.
        Engine.Run(498);
        Assert.True(explosion);
        Engine.Run(2);
        Assert.False(explosion);
    }

    [Fact]
    public void CameraFollowsThePlayerOrASetTargetAndPitchesWithinFiftyDegrees()
    {
        World world = new World();
        CrossPlatformInputManager.SetAxis("Mouse Y", 1);
        Engine.Run(200);
        Assert.Same(world.body, world.follower.target);
        Assert.InRange(Distance(world.follower), 2, 2.5f);
        // eulerAngles wraps into the range 0 to 360, so 310 is 50 degrees below zero, the mirror
        // of the 50 expected after the axis flips.
        Assert.Equal(310, world.follower.transform.eulerAngles.x, 2);
        Rigidbody car = new GameObject("Car").AddComponent<Rigidbody>();
        car.position = new Vector3(30, 0, 0);
        world.follower.SetTarget(car);
        CrossPlatformInputManager.SetAxis("Mouse Y", -1);
        Engine.Run(200);
        Assert.InRange(Distance(world.follower), 2, 2.5f);
        Assert.Equal(50, world.follower.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void AimingBringsTheCameraCloserAndAHeavyLoadSetsItFarther()
    {
        World world = new World();
        TargetImage.IsAimModeOn = true;
        Engine.Run(300);
        float aiming = Distance(world.follower);
        TargetImage.IsAimModeOn = false;
        Engine.Run(300);
        float normal = Distance(world.follower);
        world.crate.mass = 1650;
        world.player.GetComponent<CharPickingUpObject>().PickedObject = world.crate.gameObject;
        Engine.Run(300);
        // Aiming must leave the camera over 0.5 closer than normal, and a picked-up crate of mass
        // 1650 must put it over 0.5 farther.
        Assert.True(aiming < normal - 0.5f && normal < Distance(world.follower) - 0.5f);
    }

    [Fact]
    public void CallerSwitchesTheCameraToOrbitAndMouseXCirclesTheTarget()
    {
        World world = new World();
        Engine.Run(1);
        CameraFollowChar.inst.cameraMode = CameraFollowChar.CameraMode.Orbit;
        float yaw = world.follower.transform.eulerAngles.y;
        CrossPlatformInputManager.SetAxis("Mouse X", 1);
        Engine.Run(100);
        CrossPlatformInputManager.SetAxis("Mouse X", 0);
        Engine.Run(50);
        // 100 frames at full Mouse X, then 50 at zero, must add 500 degrees of yaw, wrapped into 0
        // to 360, at an orbit distance of 1.
        Assert.Equal((yaw + 500) % 360, world.follower.transform.eulerAngles.y, 0);
        Assert.Equal(1, Distance(world.follower), 2);
    }

    [Fact]
    public void ButtonsShowNearAParkedCarAndAStillPickableObjectOnly()
    {
        World world = new World();
        Engine.Run(1);
        Assert.True(ui.IsCarEnterBtnActive && ui.IsPickUpObjectBtnActive);
        world.player.GetComponent<GTAThirdPersonCharacter>().CanPickUpObjects = false;
        Engine.Run(1);
        Assert.False(ui.IsPickUpObjectBtnActive);
        world.player.GetComponent<GTAThirdPersonCharacter>().CanPickUpObjects = true;
        // At z = -20 the player is more than 20 units from both the parked car and the crate, and
        // the crate is also moving.
        world.crate.velocity = new Vector3(0, 2, 0);
        world.player.transform.position = new Vector3(0, 0, -20);
        Engine.Run(1);
        Assert.False(ui.IsCarEnterBtnActive || ui.IsPickUpObjectBtnActive);
    }

    [Fact]
    public void OnlyAStoppedCarOutsideARaceOffersEntry()
    {
        new World().player.transform.position = new Vector3(0, 0, -20);
        Rigidbody car = new GameObject("Car").AddComponent<Rigidbody>();
        car.gameObject.AddComponent<RCC_CarControllerV3>();
        // The car stands 2 units from the player. A speed of 5 withholds entry, 0.5 allows it, and
        // a CarRacing component withholds it again.
        car.position = new Vector3(0, 0, -18);
        car.velocity = new Vector3(5, 0, 0);
        Engine.Run(1);
        Assert.False(ui.IsCarEnterBtnActive);
        car.velocity = new Vector3(0.5f, 0, 0);
        Engine.Run(1);
        Assert.True(ui.IsCarEnterBtnActive);
        car.gameObject.AddComponent<Quest.Racing.CarRacing>();
        Engine.Run(1);
        Assert.False(ui.IsCarEnterBtnActive);
    }

    [Fact]
    public void WaypointsLeadOnCloneAsDeadEndsAndDrawLinksPastAMissingOne()
    {
        CarWayPoint point = new World().waypoint;
        Assert.Contains(point.GetNext(), point.list_otm);
        Engine.ContextMenu(point, "Clone");
        CarWayPoint clone = point.list_otm.Last();
        Assert.Equal(3, point.list_otm.Count);
        Assert.Same(clone, clone.GetNext());
        // A null link goes first. Splitting on Line yields one more piece than lines drawn, so 4
        // means three lines and no exception from the gap.
        point.list_otm.Insert(0, null);
        Assert.Equal(4, Printed(Engine.DrawGizmos).Split("Line").Length);
    }

    [Theory]
    [InlineData(1280, 720, 12, 70, 112)]
    [InlineData(2560, 1440, 25, 140, 225)]
    public void WebViewOpensTheLotteryPageForTheScreenAndBackGoesToMenu(int width, int height, int side, int top, int bottom)
    {
        Screen.width = width;
        Screen.height = height;
        Application.bundleIdentifier = "com.example.driving";
        World world = new World();
        Engine.Run(1);
        WebViewObject view = world.webView.wvo;
        // The two data rows differ only in Screen size; doubling it from 1280 by 720 roughly
        // doubles each margin.
        Assert.Equal(new[] { side, top, side, bottom }, view.margins);
        Assert.Equal("http://lottery-host.example/lottery?app_key=com.example.driving&self_url=https%3A%2F%2Fgame.example%2Fapp", view.url);
        // PostMessage reaches the page callback, which is expected to log CallFromJS with the text
        // in brackets.
        Assert.Contains("CallFromJS[hi]", Printed(() => view.PostMessage("hi")));
        world.webView.BackButton_OnClick();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
