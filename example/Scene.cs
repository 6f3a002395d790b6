// The host's part of loading a scene: builds the launcher and the waypoint scene in code, as the
// engine would from a scene file, and turns the camera's gaze. Shared by example/ and tests/.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using com.vr_launcher.plugin;

/// <summary>
/// Keeps each object it adds under its name, so lookups reach the last one added with that name;
/// GameObject.all is a separate list, emptied by Host.NewScene.
/// </summary>
public class Scene
{
    readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

    public GameObject this[string name]
    {
        get { return objects[name]; }
    }

    /// <summary>
    /// Forwards to GameObject.GetComponent, which gives the first component of type T, or null when
    /// there is none.
    /// </summary>
    public T Get<T>(string name)
    {
        return objects[name].GetComponent<T>();
    }

    /// <summary>
    /// Turns the main camera toward the named object, or straight up, at nothing, for null.
    /// </summary>
    public void Gaze(string name)
    {
        Transform camera = objects["Main Camera"].transform;
        // Forward is left unnormalised; the Ray built from it normalises it. From the origin,
        // aiming at ApplicationButton1 at (-3, 2, 8) sets forward to (-3, 2, 8).
        camera.forward = name == null ? new Vector3(0, 1, 0) : objects[name].transform.position - camera.position;
    }

    /// <summary>
    /// Runs one frame of deltaTime seconds with "Mouse0", "Jump" or the Cardboard "Trigger" pressed.
    /// </summary>
    public static void Frame(float deltaTime = 0.1f, string press = null)
    {
        // Trigger sets the Cardboard flag; any other name goes to Input.pressed, where "Mouse0"
        // answers GetMouseButtonDown(0). RunFrame clears both at its end, so a press lasts this
        // one frame.
        if (press == "Trigger")
        {
            Cardboard.SDK.Triggered = true;
        }
        else if (press != null)
        {
            Input.Press(press);
        }
        Host.RunFrame(deltaTime);
    }

    /// <summary>
    /// Gazes at the named object for a frame, then presses in the next.
    /// </summary>
    public void Tap(string name, string press = "Mouse0")
    {
        // Both frames take 0.1 s and the camera does not move between them, so the press frame
        // still faces name.
        Gaze(name);
        Frame();
        Frame(0.1f, press);
    }

    /// <summary>
    /// A repeated name replaces the earlier entry here, though every object still joins
    /// GameObject.all. The parent only sets transform.parent; position stays the world position
    /// given.
    /// </summary>
    GameObject Add(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = position;
        obj.transform.parent = parent ? parent.transform : null;
        objects[name] = obj;
        return obj;
    }

    ButtonScript Button(string name, ButtonScript.Type type, Vector3 position, GameObject panel, string tooltip)
    {
        // Every button gets the tag "Button", a 2 x 2 x 0.2 box around its position for the gaze
        // ray to hit, and its own SpriteRenderer; callers set the field its type uses.
        GameObject obj = Add(name, position, panel, "Button");
        obj.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.2f);
        obj.AddComponent<SpriteRenderer>();
        ButtonScript button = obj.AddComponent<ButtonScript>();
        button.type = type;
        button.tooltipText = tooltip;
        return button;
    }

    static Sprite Blank(string name, int size)
    {
        // The rect covers the whole texture and the pivot is centred; sprites are told apart by
        // name, since no pixels are drawn.
        Sprite sprite = Sprite.Create(new Texture2D(size, size), new Rect(0, 0, size, size), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// The launcher on an Android phone with two VR apps installed.
    /// </summary>
    public static Scene Launcher()
    {
        // NewScene comes first so a previous scene's objects leave GameObject.all; platform and
        // app list are statics, so they are set again each time.
        Host.NewScene();
        Application.platform = RuntimePlatform.Android;
        // Read from the output directory; a missing file throws here before any object is built.
        byte[] icon = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "icon.png"));
        VRApps.installed.Clear();
        VRApps.installed.Add(("Space Walk", "com.example.spacewalk", icon));
        VRApps.installed.Add(("Deep Dive", "com.example.deepdive", icon));

        Scene scene = new Scene();
        GameObject camera = scene.Add("Main Camera", new Vector3(0, 0, 0), null, "MainCamera");
        camera.AddComponent<Camera>();
        CameraNavigation navigation = camera.AddComponent<CameraNavigation>();
        navigation.tooltip = scene.Add("Tooltip", new Vector3(0, -1, 4)).AddComponent<Text>();
        navigation.cursorStatic = scene.Add("CursorStatic", new Vector3(0, 0, 4));
        navigation.cursorAnimated = scene.Add("CursorAnimated", new Vector3(0, 0, 4));
        navigation.cursorAnimated.SetActive(false);
        GameObject main = navigation.mainPanel = scene.Add("MainPanel", new Vector3(0, 0, 8));

        // Listed out of name order, as a scene file may list them.
        foreach (int i in new[] { 3, 1, 2 })
        {
            // i = 1, 2, 3 give x = -3, 0, 3 at height 2; each icon object shares its button's
            // position as its child.
            Vector3 position = new Vector3(3 * i - 6, 2, 8);
            ButtonScript app = scene.Button("ApplicationButton" + i, ButtonScript.Type.App, position, main, "Empty slot");
            app.iconSprite = scene.Add("Icon" + i, position, app.gameObject).AddComponent<SpriteRenderer>();
            // Each slot starts with a 128 x 128 "Placeholder" sprite and tooltip "Empty slot",
            // kept unless something replaces them.
            app.iconSprite.sprite = Blank("Placeholder", 128);
            app.iconSprite.sortingOrder = 1;
        }
        scene.Button("WebLink", ButtonScript.Type.WebLink, new Vector3(-4.5f, -2, 8), main, "Web").webadress = "https://example.com/vr";
        scene.Button("BackgroundColor", ButtonScript.Type.BackgroundColor, new Vector3(-1.5f, -2, 8), main, "Colour").backgroundColor = new Color(0.1f, 0.2f, 0.4f, 1);
        scene.Button("BackgroundImage", ButtonScript.Type.BackgroundImage, new Vector3(1.5f, -2, 8), main, "Stars").backgroundImage = new Material { name = "StarrySky" };
        // SettingsPanel is a root object, not under MainPanel. BackToLauncher shares OpenPanel's
        // position, but while SettingsPanel is inactive Raycast skips its box, so a gaze there
        // meets OpenPanel only.
        GameObject settings = scene.Add("SettingsPanel", new Vector3(0, 0, 8));
        settings.SetActive(false);
        scene.Button("OpenPanel", ButtonScript.Type.OpenPanel, new Vector3(4.5f, -2, 8), main, "Settings").panelToOpen = settings;
        scene.Button("BackToLauncher", ButtonScript.Type.BackToLauncher, new Vector3(4.5f, -2, 8), settings, "Back").panelToClose = settings;

        GameObject battery = scene.Add("Battery", new Vector3(5, 4, 8));
        BatteryIndicator indicator = battery.AddComponent<BatteryIndicator>();
        indicator.batteryIcons = new[] { Blank("Battery0", 32), Blank("Battery1", 32), Blank("Battery2", 32), Blank("Battery3", 32) };
        indicator.batterySprite = battery.AddComponent<SpriteRenderer>();
        indicator.batterySprite.sprite = Blank("Battery", 32);
        GameObject clock = scene.Add("Clock", new Vector3(-5, 4, 8));
        clock.AddComponent<Text>();
        clock.AddComponent<ClockWidget>();
        return scene;
    }

    /// <summary>
    /// Waypoint mode: three waypoints with floor triggers, an app link and a web link.
    /// </summary>
    public static Scene Waypoints()
    {
        Host.NewScene();
        Scene scene = new Scene();
        GameObject camera = scene.Add("Main Camera", new Vector3(0, 0, 0), null, "MainCamera");
        camera.AddComponent<Camera>();
        CameraCast cast = camera.AddComponent<CameraCast>();
        CameraPosition position = cast.camPos = camera.AddComponent<CameraPosition>();
        cast.cursorStatic = scene.Add("CursorStatic", new Vector3(0, 0, 4));
        cast.cursorAnimated = scene.Add("CursorAnimated", new Vector3(0, 0, 4));
        cast.cursorAnimated.SetActive(false);
        // The mask holds only layer 8, which only the two links below are given; the waypoint
        // triggers stay on layer 0, outside it.
        cast.mask = 1 << 8;

        position.triggers = scene.Add("Triggers", new Vector3(0, 0, 0));
        Vector3[] spots = { new Vector3(0, 0, 0), new Vector3(0, 0, 12), new Vector3(12, 0, 0) };
        position.points = new Transform[spots.Length];
        for (int i = 0; i < spots.Length; i++)
        {
            position.points[i] = scene.Add("Point" + i, spots[i]).transform;
            // Each trigger sits 1.5 below its point in a default 1 x 1 x 1 box, under "Triggers",
            // so hiding that object hides every trigger from Raycast and FindGameObjectsWithTag.
            GameObject trigger = scene.Add("Waypoint" + i, spots[i] + new Vector3(0, -1.5f, 0), position.triggers, "WaypointTrigger");
            trigger.AddComponent<BoxCollider>();
            trigger.AddComponent<Waypoint>().waypointIndex = i;
        }

        foreach (AppLaunch.Type type in new[] { AppLaunch.Type.App, AppLaunch.Type.WebLink })
        {
            // Names come out as "AppLink" and "WebLinkLink"; the app link stands at x = -4, the
            // web link at 4.
            GameObject link = scene.Add(type + "Link", new Vector3(type == AppLaunch.Type.App ? -4 : 4, 0, 6), null, "App");
            link.layer = 8;
            link.AddComponent<BoxCollider>();
            AppLaunch launch = link.AddComponent<AppLaunch>();
            launch.type = type;
            launch.id = "com.example.spacewalk";
            launch.webadress = "https://example.com/tour";
        }
        return scene;
    }
}
