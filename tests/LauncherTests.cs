/*
 * Each test builds a fresh launcher with Scene.Launcher, drives frames, gazes and taps through
 * Scene's helpers, then checks buttons, panels and the statics the behaviours write to. Launcher
 * resets the scene objects, platform and app list, but fields such as VRApps.launchedPackage,
 * serviceStarted and Application.openedURL outlive a test, so a test that relies on one being
 * unset clears it first. The battery test captures Console.Out, where Debug.Log writes here.
 */
using UnityEngine;
using UnityEngine.UI;
using com.vr_launcher.plugin;
using Xunit;

// The scenes share the engine stand-in's static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LauncherTests
{
    [Fact]
    public void AppListFillsApplicationButtonsInNameOrderOnAndroid()
    {
        Scene scene = Scene.Launcher();
        Scene.Frame();

        ButtonScript first = scene.Get<ButtonScript>("ApplicationButton1");
        ButtonScript second = scene.Get<ButtonScript>("ApplicationButton2");
        Assert.Equal(("Space Walk", "com.example.spacewalk"), (first.tooltipText, first.id));
        Assert.Equal(("Deep Dive", "com.example.deepdive"), (second.tooltipText, second.id));
        Sprite icon = second.iconSprite.sprite;
        // The size check alone would also pass for an untouched 128 x 128 "Placeholder"; the name
        // shows the sprite was replaced.
        Assert.NotEqual("Placeholder", icon.name);
        Assert.Equal((128f, 128f, 128), (icon.rect.width, icon.rect.height, icon.texture.width));
        Assert.False(scene["ApplicationButton3"].activeSelf);
        Assert.Equal(("Web", null), (scene.Get<ButtonScript>("WebLink").tooltipText, scene.Get<ButtonScript>("WebLink").id));
        Assert.True(scene["WebLink"].activeSelf);
    }

    [Fact]
    public void AppListIsNotAskedForOffAndroid()
    {
        Scene scene = Scene.Launcher();
        // Switched after Launcher, which sets Android, and before the first Frame, so no
        // behaviour's Start has yet run under Android.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Scene.Frame();

        ButtonScript first = scene.Get<ButtonScript>("ApplicationButton1");
        Assert.Equal(("Empty slot", null, "Placeholder"), (first.tooltipText, first.id, first.iconSprite.sprite.name));
        Assert.True(scene["ApplicationButton3"].activeSelf);
    }

    [Fact]
    public void GazeRaisesOneButtonAndShowsItsTooltip()
    {
        Scene scene = Scene.Launcher();
        Scene.Frame();
        Text tooltip = scene.Get<Text>("Tooltip");
        ButtonScript first = scene.Get<ButtonScript>("ApplicationButton1");
        ButtonScript second = scene.Get<ButtonScript>("ApplicationButton2");

        scene.Gaze("ApplicationButton1");
        Scene.Frame();
        // ApplicationButton1 rests at (-3, 2, 8); the expected value is that times 0.625, 3/8 of
        // the way toward the camera at the origin.
        Assert.Equal(new Vector3(-1.875f, 1.25f, 5), first.transform.position);
        Assert.Equal((2, 1), (first.iconSprite.sortingOrder, first.GetComponent<SpriteRenderer>().sortingOrder));
        Assert.Equal("Space Walk", tooltip.text);

        scene.Gaze("ApplicationButton2");
        Scene.Frame();
        Assert.Equal(new Vector3(-3, 2, 8), first.transform.position);
        Assert.Equal((1, 0), (first.iconSprite.sortingOrder, first.GetComponent<SpriteRenderer>().sortingOrder));
        Assert.Equal(new Vector3(0, 1.25f, 5), second.transform.position);
        Assert.Equal("Deep Dive", tooltip.text);

        VRApps.launchedPackage = null;
        scene.Gaze(null);
        // Aims straight up, where no box lies, and presses in the same frame, so the tap should
        // start nothing.
        Scene.Frame(0.1f, "Mouse0");
        Assert.Equal(new Vector3(0, 2, 8), second.transform.position);
        Assert.Equal(string.Empty, tooltip.text);
        Assert.Null(VRApps.launchedPackage);
    }

    [Fact]
    public void TapsLaunchAppsAndLinksAndChangeBackgroundAndPanels()
    {
        Scene scene = Scene.Launcher();
        Scene.Frame();

        scene.Tap("ApplicationButton1");
        Assert.Equal("com.example.spacewalk", VRApps.launchedPackage);
        Assert.Equal("com.example.spacewalk", CameraNavigation.lastPackageNameLaunched);

        // Cleared first, as an earlier test may have left it true.
        VRApps.serviceStarted = false;
        scene.Tap("WebLink", "Trigger");
        Assert.Equal("https://example.com/vr", Application.openedURL);
        Assert.True(VRApps.serviceStarted);
        Assert.Equal("https://example.com/vr", CameraNavigation.lastPackageNameLaunched);

        // Jump acts on the button under the gaze in the frame before, though the gaze has left it.
        scene.Gaze("BackgroundImage");
        Scene.Frame();
        scene.Gaze(null);
        Scene.Frame(0.1f, "Jump");
        Assert.Equal("StarrySky", RenderSettings.skybox.name);

        scene.Tap("BackgroundColor");
        Assert.Null(RenderSettings.skybox);
        Assert.Equal(new Color(0.1f, 0.2f, 0.4f, 1), scene.Get<Camera>("Main Camera").backgroundColor);

        scene.Tap("OpenPanel");
        Assert.Equal((false, true), (scene["MainPanel"].activeSelf, scene["SettingsPanel"].activeSelf));
        scene.Tap("BackToLauncher");
        Assert.Equal((true, false), (scene["MainPanel"].activeSelf, scene["SettingsPanel"].activeSelf));
    }

    [Fact]
    public void BatteryReadFailureIsLoggedAndKeepsTheIcon()
    {
        Scene scene = Scene.Launcher();
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        // Debug.Log writes to Console here, so swapping Console.Out captures the first frame's
        // log; finally restores it even when the frame throws.
        System.Console.SetOut(log);
        try
        {
            Scene.Frame();
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.Contains("Failed to read battery power", log.ToString());
        // Still the starting "Battery" sprite from Scene, none of Battery0 to Battery3.
        Assert.Equal("Battery", scene.Get<SpriteRenderer>("Battery").sprite.name);
    }

    [Fact]
    public void ClockShowsHoursAndPaddedMinutesEverySecond()
    {
        Scene scene = Scene.Launcher();
        // Taken before and after the frame so a minute turning over in between still matches;
        // "H:mm" gives unpadded hours and padded minutes, as in 9:05.
        string before = System.DateTime.Now.ToString("H:mm");
        Scene.Frame();
        Text clock = scene.Get<Text>("Clock");
        Assert.Contains(clock.text, new[] { before, System.DateTime.Now.ToString("H:mm") });

        // Cleared so the check below shows the text was written again; the 1 s frame brings a
        // WaitForSeconds(1) begun last frame due.
        clock.text = string.Empty;
        Scene.Frame(1);
        Assert.Contains(clock.text, new[] { before, System.DateTime.Now.ToString("H:mm") });
    }
}
