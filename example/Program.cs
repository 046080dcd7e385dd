/*
 * Builds a small scene in code and plays it through the engine loop, printing what the scripts
 * did. World creates each object at a fixed ground position and wires up the references the
 * scripts read. Main sets input and identity first, makes the calls that come before play, then
 * runs fixed numbers of frames and logs the results. Destroy only queues work, so a frame runs
 * before its effects are read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

// What a scene file would hold: every script of src/ with the objects that it works on.
public class World
{
    public GameObject player, obstacle;
    public Rigidbody body, crate;
    public AICarTrigger aiCar;
    public BaseWindow window, dialog;
    public BigBoom barrel;
    public CameraFollowChar follower;
    public CarWayPoint waypoint;
    public SOLDEDEXWebView webView;

    public World()
    {
        // In this engine, loading a scene clears every object still alive, so each new World
        // starts empty.
        SceneManager.LoadScene("City");
        // AddComponent sends Awake at once on an active object, so GTAUIManager.inst is already
        // set before the buttons are wired.
        GTAUIManager ui = Make("UI", 0, 0).AddComponent<GTAUIManager>();
        ui.carEnterBtn = Make("CarEnterButton", 0, 0);
        ui.pickUpObjectBtn = Make("PickUpButton", 0, 0);
        ui.gameObject.AddComponent<UIManager>().bannerHeight = 100;
        ui.gameObject.AddComponent<AppInfo>().AppUrl = "https://game.example/app";

        player = Make("Player", 0, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<GTAThirdPersonUserControl>();
        player.AddComponent<GTAThirdPersonCharacter>().CanPickUpObjects = true;
        player.AddComponent<CharPickingUpObject>();
        player.AddComponent<CarDetecting>();
        body = Make("Body", 0, 0, player.transform).AddComponent<Rigidbody>();
        // The parked car is 3 units from the player and the crate is 2; the tests expect both
        // buttons to show from this spot.
        Make("ParkedCar", 3, 0).AddComponent<StayCar>();
        crate = Make("Crate", -2, 0).AddComponent<Rigidbody>();
        crate.gameObject.AddComponent<PickableObject>();

        GameObject rig = Make("Camera", 0, -4);
        rig.AddComponent<Camera>();
        follower = rig.AddComponent<CameraFollowChar>();

        aiCar = Make("AICar", 20, 0).AddComponent<AICarTrigger>();
        // 1 << 8 is 256, which admits layer 8 only; the obstacle below is on that layer, 5 units
        // along +z from the AI car.
        aiCar.mask.value = 1 << 8;
        obstacle = Make("Obstacle", 20, 5);
        obstacle.layer = 8;
        obstacle.AddComponent<Collider>();

        Canvas hud = Make("HUD", 0, 0).AddComponent<Canvas>();
        hud.sortingOrder = 5;
        window = Make("Window", 0, 0, hud.transform).AddComponent<BaseWindow>();
        dialog = Make("Dialog", 0, 0, hud.transform).AddComponent<BaseWindow>();

        barrel = Make("Barrel", 10, 10).AddComponent<BigBoom>();
        barrel.particles = Make("Explosion", 0, 0);
        // The template stays inactive; this engine's Instantiate activates every copy anyway.
        barrel.particles.SetActive(false);

        waypoint = Make("Waypoint A", 0, 50).AddComponent<CarWayPoint>();
        waypoint.list_otm.Add(Make("Waypoint B", 0, 70).AddComponent<CarWayPoint>());
        waypoint.list_otm.Add(Make("Waypoint C", 20, 50).AddComponent<CarWayPoint>());

        webView = Make("WebView", 0, 0).AddComponent<SOLDEDEXWebView>();
        // The web view's Awake and OnEnable have already run when wvo is set; wvo is in place by
        // Start in the first frame.
        webView.wvo = webView.gameObject.AddComponent<WebViewObject>();
    }

    static GameObject Make(string name, float x, float z, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, 0, z);
        gameObject.transform.SetParent(parent);
        return gameObject;
    }
}

public static class Program
{
    public static void Main()
    {
        // Set before the World is built; the tests expect it as app_key in the page address.
        Application.bundleIdentifier = "com.example.driving";
        CrossPlatformInputManager.SetAxis("Mouse X", 0.5f);
        CrossPlatformInputManager.SetAxis("Mouse Y", 0.5f);
        World world = new World();
        Engine.DrawGizmos();
        Engine.ContextMenu(world.waypoint, "Clone");
        // Re-enabling sends OnEnable again; the log below checks that the window then sits on top.
        world.window.enabled = false;
        world.window.enabled = true;

        // 100 frames at 0.02 s each gives 2 s of game time.
        Engine.Run(100);
        GTAUIManager ui = GTAUIManager.inst;
        Debug.Log($"Near the parked car and the crate: enter car {ui.IsCarEnterBtnActive}, pick up {ui.IsPickUpObjectBtnActive}");
        Debug.Log($"AI car: Detect {world.aiCar.Detect} with the obstacle ahead");
        world.player.transform.position = new Vector3(0, 0, -20);
        // Both destroys are only queued; the one-frame run carries them out. First below throws if
        // no Explosion(Clone) exists after that.
        Object.Destroy(world.obstacle);
        Object.Destroy(world.barrel.gameObject);
        Engine.Run(1);
        Debug.Log($"Away from them: enter car {ui.IsCarEnterBtnActive}, pick up {ui.IsPickUpObjectBtnActive}");
        Transform explosion = Object.FindObjectsOfType<Transform>().First(t => t.gameObject.name == "Explosion(Clone)");
        Debug.Log($"Barrel destroyed: {explosion.gameObject.name} at {explosion.position}");
        // 500 frames add 10 s of game time.
        Engine.Run(500);
        Debug.Log($"10 s later: explosion {(explosion.gameObject ? "still there" : "removed")}; AI car: Detect {world.aiCar.Detect} with the obstacle gone");

        Debug.Log($"Window: sortingOrder {world.window.GetComponent<Canvas>().sortingOrder} above "
            + string.Join(", ", Object.FindObjectsOfType<Canvas>().Where(c => c.gameObject != world.window.gameObject).Select(c => $"{c.gameObject.name} {c.sortingOrder}"))
            + $"; last sibling {world.window.transform.parent.GetComponentsInChildren<BaseWindow>().Last() == world.window}");
        Rigidbody target = world.follower.target;
        Transform cam = world.follower.transform;
        Debug.Log($"Camera: follows {target.gameObject.name}, distance {Vector3.Distance(cam.position, target.position):F2}, pitch {cam.eulerAngles.x:F1}");
        // Index 2 is the entry appended by the Clone menu call before play.
        CarWayPoint clone = world.waypoint.list_otm[2];
        Debug.Log($"Waypoints: A's GetNext gives {world.waypoint.GetNext().gameObject.name}; its clone has {clone.list_otm.Count} links and gives itself {clone.GetNext() == clone}");
        WebViewObject view = world.webView.wvo;
        Debug.Log($"Web view: margins {string.Join(" ", view.margins)}, URL {view.url}");
        view.PostMessage("ticket bought");
        world.webView.BackButton_OnClick();
        Debug.Log($"Back button: active scene {SceneManager.GetActiveScene().name}");
    }
}
