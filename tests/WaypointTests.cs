/*
 * Drives the waypoint scene through a test harness by gazing, tapping, stepping frames and pausing
 * the host, then checks cursor objects, camera position, trigger visibility and the launched
 * package or URL. Each test builds a fresh scene with Scene.Waypoints and steps one frame before
 * acting. The static fields VRApps.launchedPackage and CameraNavigation.lastPackageNameLaunched
 * carry over between tests, so tests set them before asserting.
 */
using System;
using UnityEngine;
using com.vr_launcher.plugin;
using Xunit;

public class WaypointTests
{
    [Fact]
    public void DwellOnAWaypointMovesTheCamera()
    {
        Scene scene = Scene.Waypoints();
        Scene.Frame();
        CameraPosition position = scene.Get<CameraPosition>("Main Camera");

        scene.Gaze("Waypoint1");
        Scene.Frame(2);
        // After two frames of gaze on a waypoint, the animated cursor shows and the static one
        // hides.
        Assert.Equal((true, false), (scene["CursorAnimated"].activeSelf, scene["CursorStatic"].activeSelf));
        scene.Gaze("AppLink");
        Scene.Frame(1);
        Assert.Equal((false, true), (scene["CursorAnimated"].activeSelf, scene["CursorStatic"].activeSelf));
        scene.Gaze("Waypoint1");
        Scene.Frame(2);
        // Breaking the gaze after two frames leaves the camera at the origin, and that progress
        // does not count toward the next dwell.
        scene.Gaze(null);
        Scene.Frame(2);
        Assert.Equal(new Vector3(0, 0, 0), scene["Main Camera"].transform.position);

        scene.Gaze("Waypoint1");
        Scene.Frame(2);
        Assert.Equal(new Vector3(0, 0, 0), scene["Main Camera"].transform.position);
        Scene.Frame(1);
        // The third unbroken frame of gaze moves the camera to (0, 0, 12) and sets currentWaypoint
        // to 1.
        Assert.Equal(new Vector3(0, 0, 12), scene["Main Camera"].transform.position);
        Assert.Equal(1, position.currentWaypoint);
        Assert.Equal((false, true), (scene["CursorAnimated"].activeSelf, scene["CursorStatic"].activeSelf));
        Assert.False(scene["Triggers"].activeSelf);
        Scene.Frame(1);
        Assert.False(scene["Triggers"].activeSelf);
        Scene.Frame(1);
        // Triggers stay hidden for two frames after the move and show on the next one.
        Assert.True(scene["Triggers"].activeSelf);

        scene.Gaze("Waypoint1");
        Scene.Frame(1);
        // Gazing at the waypoint just reached does not start the animated cursor.
        Assert.False(scene["CursorAnimated"].activeSelf);
    }

    [Fact]
    public void TapOnALinkInTheMaskStartsTheAppOrOpensTheAddress()
    {
        Scene scene = Scene.Waypoints();
        Scene.Frame();
        VRApps.launchedPackage = null;

        // On layer 0 the tap is ignored, so canClick stays false and nothing launches. Layer 8
        // lets the tap through.
        scene["AppLink"].layer = 0;
        scene.Tap("AppLink");
        Assert.False(scene.Get<CameraCast>("Main Camera").canClick);
        Assert.Null(VRApps.launchedPackage);

        scene["AppLink"].layer = 8;
        scene.Tap("AppLink");
        Assert.Equal("com.example.spacewalk", VRApps.launchedPackage);
        VRApps.launchedPackage = null;
        scene.Tap(null);
        Assert.Null(VRApps.launchedPackage);
        scene.Tap("WebLinkLink", "Trigger");
        Assert.Equal("https://example.com/tour", Application.openedURL);
    }

    [Fact]
    public void PauseIsMarkedAndTheNextGuiPassResumes()
    {
        Scene scene = Scene.Waypoints();
        Scene.Frame();
        AppLaunch launch = scene.Get<AppLaunch>("AppLink");
        // Seeds the last launched package so the test can see the resume clear it.
        CameraNavigation.lastPackageNameLaunched = "com.example.spacewalk";

        DateTime before = DateTime.Now;
        Host.Pause(true);
        Assert.True(launch.paused);
        Assert.InRange(launch.pausedTime, before, DateTime.Now);
        Assert.Equal("com.example.spacewalk", CameraNavigation.lastPackageNameLaunched);

        // The next frame clears paused, records a resumedTime no earlier than pausedTime and
        // empties the package name.
        Scene.Frame();
        Assert.False(launch.paused);
        Assert.InRange(launch.resumedTime, launch.pausedTime, DateTime.Now);
        Assert.Equal(string.Empty, CameraNavigation.lastPackageNameLaunched);
    }
}
