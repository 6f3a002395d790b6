/*
 * On Android, asks a Java plugin at startup for the installed VR apps and writes their titles,
 * icons and package names into the ApplicationButton objects in name order. Buttons with no app
 * left are hidden. Each frame a ray from the screen centre raises the Button-tagged object under
 * it and shows its tooltip. A click, Cardboard trigger or Jump press then runs Launch, which acts
 * on that button's type: launching an app, opening a link, changing the background or switching
 * panels.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class CameraNavigation : MonoBehaviour
{
	public Camera cam;
	public Text tooltip;
	public float waitTime = 3;
	public GameObject cursorStatic;
	public GameObject cursorAnimated;
	public GameObject mainPanel;
    private const string VR_APPS_COUNT= "VR_APPS_COUNT";
    private const string VR_APPS = "VR_APPS";
    private const string PLATFORM = "PLATFORM";
    private const string APP_LAUNCH = "APP_LAUNCH";
    private const string WEB_LINK_LAUNCH = "WEB_LINK_LAUNCH";
    /// <summary>
    /// Holds the package name or web address launched last; AppLaunch.OnGUI resets it to empty.
    /// </summary>
    public static string lastPackageNameLaunched = string.Empty;

	private RaycastHit hit;
	private bool timer;
	private float time;

	private string currentType;
	private bool canClick;
	/// <summary>
	/// The Button-tagged object currently under the gaze, or null. It receives HoverOn and
	/// HoverOff, and Launch and HitNothing read it.
	/// </summary>
	private GameObject tempObject;

    //app launch plugin
    string[] vrAppTitles;
    string[] vrAppPackageNames;
    byte[][] vrAppIcons;

    void Start ()
    {
        cam = Camera.main;

        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("Getting list of VR apps on Android");
            AndroidJavaClass vrApps = new AndroidJavaClass("com.vr_launcher.plugin.VRApps");
            AndroidJavaObject activity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");

            // Every plugin call passes the current Unity activity. count sizes all three arrays,
            // and the loop asks for the label, package name and icon bytes by the same index j.
            int count = vrApps.CallStatic<int>("getVRAppsCount", activity);
            Debug.Log("Count of VR apps on Android " + count);

            Dictionary<string, System.Object> dict = new Dictionary<string, System.Object>() { { "count", count } };

            vrAppTitles = new string[count];
            vrAppPackageNames = new string[count];
            vrAppIcons = new byte[count][];

            for (int j = 0; j < count; j++)
            {
                vrAppTitles[j] = vrApps.CallStatic<string>("getVrAppLabel", activity, j);
                Debug.Log("VR app title: " + vrAppTitles[j]);
                vrAppPackageNames[j] = vrApps.CallStatic<string>("getVrAppPackageName", activity, j);
                Debug.Log("VR app package name: " + vrAppPackageNames[j]);
                dict.Add(vrAppPackageNames[j], 1);
                byte[] imageBytes = vrApps.CallStatic<byte[]>("getVrAppIcon", activity, j);
                vrAppIcons[j] = imageBytes;
                // If the plugin returns null for an icon, reading Length throws here.
                Debug.Log("VR app icon size: " + imageBytes.Length);
            }
            UpdateIcons();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("iPhone");
        }
        else
        {
            Debug.Log("Not on Android or iPhone");
        }
    }

    /// <summary>
    /// Updates the application launcher icons with new names, icons and package names.
    /// </summary>
    private void UpdateIcons()
    {
        // FindGameObjectsWithTag returns only active objects in no set order, hence the sort.
        // Names compare as strings, so ApplicationButton10 sorts before ApplicationButton2 and
        // receives the earlier app.
        GameObject[] allButtons = GameObject.FindGameObjectsWithTag("Button");
        System.Array.Sort(allButtons, new NameComparer());
        int appIndex = 0;
        foreach (GameObject bt in allButtons)
        {
            // Only ApplicationButton objects use up an app index. For example, with three apps and
            // five such buttons, the first three in name order get apps 0 to 2 and the last two
            // are deactivated.
            if (bt.name.StartsWith("ApplicationButton"))
            {
                if (appIndex < vrAppTitles.Length)
                {
                    SpriteRenderer spr = bt.GetComponent<ButtonScript>().iconSprite;
                    Debug.Log("updating application button");
                    // LoadImage resizes the texture to the decoded image's own size, so the 2 by 2
                    // size does not remain. The result is then scaled to the current sprite's
                    // rect, so the new icon keeps the same pixel size.
                    Texture2D aTexture = new Texture2D(2, 2);
                    aTexture.LoadImage(vrAppIcons[appIndex]);
                    scale(aTexture, (int)(spr.sprite.rect.width), (int)(spr.sprite.rect.height));
                    Rect aRect = new Rect(0, 0, aTexture.width, aTexture.height);
                    Vector2 aPivot = new Vector2(0.5f, 0.5f);

                    bt.GetComponent<ButtonScript>().tooltipText = vrAppTitles[appIndex];
                    // The new sprite spans the whole scaled texture with its pivot at the centre.
                    spr.sprite = Sprite.Create(aTexture, aRect, aPivot);
                    bt.GetComponent<ButtonScript>().id = vrAppPackageNames[appIndex];
                    Debug.Log(vrAppTitles[appIndex] + ": " + vrAppPackageNames[appIndex]);
                    appIndex++;
                }
                else
                {
                    Debug.Log("Not enough apps on user's device, so hiding this button");
                    bt.SetActive(false);
                }
            }
            else {
                Debug.Log("Not and application button");
            }
        }
    }

    /// <summary>
    /// Scale the specified tex, width and height. Texture is not scaled on CPU. It is scaled on GPU.
    /// </summary>
    /// <param name="tex">Tex.</param>
    /// <param name="width">Width.</param>
    /// <param name="height">Height.</param>
    /// <param name="mode">Mode.</param>
    static public void scale(Texture2D tex, int width, int height, FilterMode mode = FilterMode.Bilinear)
    {
        Rect texR = new Rect(0, 0, width, height);
        // _gpu_scale must run first: it leaves the resized image in the active render target, and
        // ReadPixels below copies from whichever render target is active.
        _gpu_scale(tex, width, height, mode);

        // Update new texture
        tex.Resize(width, height);
        // Resize above makes the texture width by height pixels with undefined contents.
        // ReadPixels fills it from the render target at offset 0,0, and Apply uploads it with
        // mipmaps.
        tex.ReadPixels(texR, 0, 0, true);
        tex.Apply(true);    //Remove this if you hate us applying textures for you :)
    }

    // Internal unility that renders the source texture into the RTT - the scaling method itself.
    static private void _gpu_scale(Texture2D src, int width, int height, FilterMode fmode)
    {
        //We need the source texture in VRAM because we render with it
        src.filterMode = fmode;
        src.Apply(true);

        //Using RTT for best quality and performance. Thanks, Unity 5
        RenderTexture rtt = new RenderTexture(width, height, 32);

        //Set the RTT in order to render to it
        Graphics.SetRenderTarget(rtt);

        //Setup 2D matrix in range 0..1, so nobody needs to care about sized
        GL.LoadPixelMatrix(0, 1, 1, 0);

        //Then clear & draw the texture to fill the entire RTT.
        GL.Clear(true, true, new Color(0, 0, 0, 0));
        // The filter mode set above decides how source pixels are sampled when the image is
        // stretched or shrunk to width by height.
        Graphics.DrawTexture(new Rect(0, 0, 1, 1), src);
    }

    // Update is called once per frame
    void Update()
    {
        // Jump calls Launch without checking canClick; Launch returns early when nothing is under
        // the gaze.
        if (Input.GetButtonDown("Jump"))
        {
            Launch();
        }
        int screenX = Screen.width / 2;
        int screenY = Screen.height / 2;

        Ray ray = cam.ScreenPointToRay(new Vector3(screenX, screenY));

        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject.tag == "Button")
            {
                // When the gaze moves straight from one button to another, the old one is lowered
                // before the new one is raised. HoverOn ignores repeats, so resting on a button
                // changes nothing per frame.
                if (tempObject && tempObject != hit.collider.gameObject)
                {
                    tempObject.GetComponent<ButtonScript>().HoverOff();
                }
                tempObject = hit.collider.gameObject;
                tempObject.GetComponent<ButtonScript>().HoverOn();
                if (tooltip)
                {
                    tooltip.text = tempObject.GetComponent<ButtonScript>().tooltipText;
                }
                canClick = true;
            }
            else
            {
                HitNothing();
            }
        }
        else
        {
            HitNothing();
        }

        Debug.DrawRay(ray.origin, ray.direction * 1000f, new Color(1, 0.922f, 0.016f, 1));

        if (timer)
        {
            time += Time.deltaTime;
            if (time >= waitTime)
            {
                timer = false;
                cursorStatic.SetActive(true);
                cursorAnimated.SetActive(false);
                time = 0;
            }
        }

        // Unlike Jump, a click or trigger launches only while canClick is set, that is, while a
        // Button-tagged object is under the centre.
        if (Input.GetMouseButtonDown(0) || Cardboard.SDK.Triggered)
        {
            if (canClick)
            {
                Launch();
            }
        }
    }

    /// <summary>
    /// Resets hover, tooltip and clickability whenever the ray hits nothing or hits a non-button.
    /// Unity's null test on tempObject also skips a destroyed object.
    /// </summary>
    private void HitNothing()
    {
        if (tempObject)
        {
            tempObject.GetComponent<ButtonScript>().HoverOff();
        }
        tempObject = null;
        if (tooltip)
        {
            tooltip.text = string.Empty;
        }
        canClick = false;
    }

    /// <summary>
    /// Stores the package in the shared static so other scripts can tell what was launched last.
    /// </summary>
    private void startVRApp(string packageName)
    {
        Debug.Log("Launching application " + packageName);
        AndroidJavaClass vrApps = new AndroidJavaClass("com.vr_launcher.plugin.VRApps");
        AndroidJavaObject activity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
        vrApps.CallStatic<AndroidJavaObject> ("launchVRApplication", activity, packageName);
        lastPackageNameLaunched = packageName;
    }

    private void startReturningService()
    {
        Debug.Log ("Starting shake detection service ");
        AndroidJavaClass vrApps = new AndroidJavaClass("com.vr_launcher.plugin.VRApps");
        AndroidJavaObject activity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
        // Called after a web link opens; calls the plugin's static launchService with the current
        // activity.
        vrApps.CallStatic<AndroidJavaObject>("launchService", activity);
    }

    /// <summary>
    /// Namesake comparer.
    /// </summary>
    public class NameComparer : IComparer
    {
        /// <summary>
        /// Casts both arguments to GameObject, so the sort must be given only GameObjects. Names
        /// compare with culture-sensitive string ordering, not ordinal.
        /// </summary>
        int IComparer.Compare(object _objA, object _objB)
        {
            GameObject objA = (GameObject)_objA;
            GameObject objB = (GameObject)_objB;
            return objA.name.CompareTo(objB.name);
        }
    }

    /// <summary>
    /// Main event which recieves taps as input
    /// </summary>
    private void Launch()
    {
        // Unity's overloaded bool test treats null and destroyed objects alike, so a tap with
        // nothing under the gaze does nothing.
        if (!tempObject)
        {
            return;
        }
        // The type strings come from ButtonScript.Type.ToString(), so each branch label must match
        // an enum member name exactly. Before the button's Start has run, the name is null and no
        // branch fires.
        currentType = tempObject.GetComponent<ButtonScript>().GetTypeName();
        if (currentType == "App")
        {
            string _id = tempObject.GetComponent<ButtonScript>().id;
            Debug.Log("App: " + _id);
            startVRApp(_id);
        }
        else if (currentType == "WebLink")
        {

            string _webAddress = tempObject.GetComponent<ButtonScript>().webadress;
            Application.OpenURL(_webAddress);
            startReturningService();
            lastPackageNameLaunched = _webAddress;
        }
        else if (currentType == "BackgroundColor")
        {
            // With no skybox material, the camera clears to its background colour, so the colour
            // set next becomes visible.
            RenderSettings.skybox = null;
            cam.backgroundColor = tempObject.GetComponent<ButtonScript>().backgroundColor;
        }
        else if (currentType == "BackgroundImage")
        {
            RenderSettings.skybox = tempObject.GetComponent<ButtonScript>().backgroundImage;
        }
        else if (currentType == "BackToLauncher")
        {
            // BackToLauncher hides the button's own panelToClose and shows mainPanel; OpenPanel
            // below does the reverse with panelToOpen. The field each branch uses must be set, or
            // this throws.
            tempObject.GetComponent<ButtonScript>().panelToClose.SetActive(false);
            mainPanel.SetActive(true);
        }
        else if (currentType == "OpenPanel")
        {
            tempObject.GetComponent<ButtonScript>().panelToOpen.SetActive(true);
            mainPanel.SetActive(false);
        }
    }
}
