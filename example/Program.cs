// The start: does the host's part, building each scene and running frames with gaze, taps and
// dwell, and prints what each job did. Lines of its own begin with "> "; the rest is Debug.Log.
using System;
using UnityEngine;
using UnityEngine.UI;
using com.vr_launcher.plugin;

public static class Program
{
    /// <summary>
    /// Writes straight to Console, as Debug.Log does here, so both kinds of line interleave in call
    /// order.
    /// </summary>
    static void Say(string line)
    {
        Console.WriteLine("> " + line);
    }

    public static void Main()
    {
        // Launcher sets Android and two installed apps; this first Frame runs each active
        // behaviour's Start, so the reads below see what Start left.
        Scene scene = Scene.Launcher();
        Scene.Frame();
        // Three slots for two apps; the ternary prints a slot as hidden when its object is
        // inactive.
        foreach (string name in new[] { "ApplicationButton1", "ApplicationButton2", "ApplicationButton3" })
        {
            ButtonScript button = scene.Get<ButtonScript>(name);
            Sprite icon = button.iconSprite.sprite;
            Say(name + (scene[name].activeSelf ? ": " + button.tooltipText + " (" + button.id + "), 96x96 icon scaled to " + icon.rect.width + "x" + icon.rect.height : ": hidden"));
        }

        // One 0.1 s frame per gaze; the second aim moves the camera off ApplicationButton1, so the
        // print after the loop shows where it is once the gaze has left.
        foreach (string name in new[] { "ApplicationButton1", "ApplicationButton2" })
        {
            scene.Gaze(name);
            Scene.Frame();
            Say("gaze at " + name + ": tooltip '" + scene.Get<Text>("Tooltip").text + "', raised to " + scene[name].transform.position + ", icon order " + scene.Get<ButtonScript>(name).iconSprite.sortingOrder);
        }
        Say("ApplicationButton1 back at " + scene["ApplicationButton1"].transform.position);
        // No new Gaze: the camera still faces ApplicationButton2, so this press goes to whatever
        // lies along that ray.
        Scene.Frame(0.1f, "Mouse0");
        Say("tap: started " + VRApps.launchedPackage + ", lastPackageNameLaunched " + CameraNavigation.lastPackageNameLaunched);
        scene.Tap("WebLink", "Trigger");
        Say("trigger on WebLink: opened " + Application.openedURL + ", return service " + VRApps.serviceStarted + ", lastPackageNameLaunched " + CameraNavigation.lastPackageNameLaunched);
        scene.Tap("BackgroundImage", "Jump");
        Say("jump on BackgroundImage: skybox " + RenderSettings.skybox.name);
        scene.Tap("BackgroundColor");
        Color color = scene.Get<Camera>("Main Camera").backgroundColor;
        // Object's implicit bool operator treats a null skybox as false, so .name is read only
        // when one is set.
        Say("tap on BackgroundColor: skybox " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none") + ", camera colour " + color.r + ", " + color.g + ", " + color.b);
        scene.Tap("OpenPanel");
        Say("tap on OpenPanel: main panel " + scene["MainPanel"].activeSelf + ", settings panel " + scene["SettingsPanel"].activeSelf);
        scene.Tap("BackToLauncher");
        Say("tap on BackToLauncher: main panel " + scene["MainPanel"].activeSelf + ", settings panel " + scene["SettingsPanel"].activeSelf);
        VRApps.launchedPackage = null;
        // Aims straight up from the origin, where no box in this scene lies, so the press meets no
        // collider.
        scene.Tap(null);
        Say("gaze at nothing: tooltip '" + scene.Get<Text>("Tooltip").text + "', tap started " + (VRApps.launchedPackage ?? "nothing"));
        Say("clock " + scene.Get<Text>("Clock").text + ", battery icon " + scene.Get<SpriteRenderer>("Battery").sprite.name);

        // NewScene drops every launcher object and waiting coroutine; static fields such as
        // Application.openedURL keep their values.
        scene = Scene.Waypoints();
        AppLaunch launch = scene.Get<AppLaunch>("AppLink");
        // No frame has run in this scene yet, so the pause reaches AppLaunch before its Start:
        // Host.Pause sends to every behaviour, started or not.
        Host.Pause(true);
        Say("pause: paused " + launch.paused + " at " + launch.pausedTime.ToString("T") + ", lastPackageNameLaunched " + CameraNavigation.lastPackageNameLaunched);
        Scene.Frame();
        Say("resume: paused " + launch.paused + " at " + launch.resumedTime.ToString("T") + ", lastPackageNameLaunched '" + CameraNavigation.lastPackageNameLaunched + "'");

        scene.Gaze("Waypoint1");
        // One frame with deltaTime 2: Update runs once and Host time moves by 2 s.
        Scene.Frame(2);
        Say("2 s on Waypoint1: animated cursor " + scene["CursorAnimated"].activeSelf);
        scene.Gaze("AppLink");
        Scene.Frame();
        Say("gaze at AppLink: dwell cancelled, static cursor " + scene["CursorStatic"].activeSelf);
        scene.Gaze("Waypoint1");
        for (int second = 1; second <= 3; second++)
        {
            Scene.Frame(1);
            Say(second + " s on Waypoint1: camera at " + scene["Main Camera"].transform.position + ", waypoint " + scene.Get<CameraPosition>("Main Camera").currentWaypoint + ", triggers shown " + scene["Triggers"].activeSelf);
        }
        Scene.Frame(2);
        Say("2 s later: triggers shown " + scene["Triggers"].activeSelf);
        // Gaze aims from the camera's current position, so this still points at AppLink after any
        // move.
        scene.Tap("AppLink");
        Say("tap on AppLink: started " + VRApps.launchedPackage);
        scene.Tap("WebLinkLink", "Trigger");
        Say("trigger on WebLinkLink: opened " + Application.openedURL);
    }
}
