/*
 * Casts a ray each frame from the centre of the main camera's screen and lets the user navigate by
 * gazing. Dwelling on a WaypointTrigger for waitTime seconds moves CameraPosition to that
 * trigger's waypoint. A second, masked ray picks up App-tagged objects, and a click or Cardboard
 * trigger launches the AppLaunch data they carry. The static and animated cursors swap to show
 * whether a dwell countdown is running.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraCast : MonoBehaviour
{
    public Camera cam;
    private RaycastHit hit;

    //one 
    private Waypoint tempPoint;
    /// <summary>
    /// timer marks a running dwell countdown, and time holds the seconds elapsed in it.
    /// </summary>
    private bool timer;
    public float time;

    //go to anoher position
    public CameraPosition camPos;

    //can load scene or open a url
    public LayerMask mask;

    //cursor
    public GameObject cursorStatic;
    public GameObject cursorAnimated;
    public float waitTime = 3;

    //weblink
    public string currendId;
    public string currendWebAdress;
    public string currentType;
    public bool canClick;

    void Start()
    {
        cam = Camera.main;

        tempPoint = null;
    }

    void Update()
    {
        int screenX = Screen.width / 2;
        int screenY = Screen.height / 2;

        Ray ray = cam.ScreenPointToRay(new Vector3(screenX, screenY));

        //for the waypoint
        if (Physics.Raycast(ray, out hit))
        {
            // The first ray ignores mask, so any collider in front of a trigger blocks it. The
            // four launch fields cleared here are assigned again by the masked ray below in the
            // same frame.
            if (hit.collider.gameObject.tag == "WaypointTrigger")
            {
                //hide stuff
                currendId = string.Empty;
                currendWebAdress = string.Empty;
                currentType = string.Empty;
                canClick = false;

                if (tempPoint != null)
                {
                    // A countdown restarts only when the gaze moves to a different trigger object
                    // that is not the current waypoint. Gazing steadily at the same trigger leaves
                    // time accumulating.
                    if (tempPoint.gameObject.name != hit.collider.gameObject.name && hit.collider.gameObject.GetComponent<Waypoint>().waypointIndex != camPos.currentWaypoint)
                    {
                        tempPoint = hit.collider.gameObject.GetComponent<Waypoint>();
                        timer = true;
                        time = 0;

                        cursorStatic.SetActive(false);
                        cursorAnimated.SetActive(true);
                    }
                }
                else
                {
                    // Gazing at the trigger of the waypoint the camera already stands on starts no
                    // countdown.
                    if (hit.collider.gameObject.GetComponent<Waypoint>().waypointIndex != camPos.currentWaypoint)
                    {
                        tempPoint = hit.collider.gameObject.GetComponent<Waypoint>();
                        timer = true;

                        cursorStatic.SetActive(false);
                        cursorAnimated.SetActive(true);
                    }
                }
            }
            else
            {
                tempPoint = null;
                timer = false;

                cursorStatic.SetActive(true);
                cursorAnimated.SetActive(false);
                time = 0;
            }
        }
        else
        {
            tempPoint = null;
            timer = false;

            cursorStatic.SetActive(true);
            cursorAnimated.SetActive(false);
            time = 0;
        }

        //for app links and web links
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, mask))
        {
            Debug.Log("Hit: " + hit.collider.gameObject.tag);
            // Only App-tagged objects on layers in mask count as launchable. Each one needs an
            // AppLaunch component, or the GetComponent result is null and the next line throws.
            if (hit.collider.gameObject.tag == "App")
            {
                currendId = hit.collider.gameObject.GetComponent<AppLaunch>().id;
                currendWebAdress = hit.collider.gameObject.GetComponent<AppLaunch>().webadress;
                currentType = hit.collider.gameObject.GetComponent<AppLaunch>().GetTypeName();
                canClick = true;
            }
            else
            {
                currendId = string.Empty;
                currendWebAdress = string.Empty;
                currentType = string.Empty;
                canClick = false;
            }
        }
        else
        {
            currendId = string.Empty;
            currendWebAdress = string.Empty;
            currentType = string.Empty;
            canClick = false;
        }

        Debug.DrawRay(ray.origin, ray.direction * 1000f, new Color(1, 0.922f, 0.016f, 1));

        //timer
        if (timer)
        {
           
            time += Time.deltaTime;
            // Example: with waitTime 3 at 60 frames per second, deltaTime is about 0.0167, so the
            // move fires after about 180 frames of steady gaze.
            if (time >= waitTime)
            {
                timer = false;

                cursorStatic.SetActive(true);
                cursorAnimated.SetActive(false);
                time = 0;

                ChangePoint();
            }
        }

        // Launch runs on any click or Cardboard trigger. It acts only when currentType is App or
        // WebLink, and the masked ray sets those only while an App-tagged object is under the
        // centre.
        if (Input.GetMouseButtonDown(0) || Cardboard.SDK.Triggered)
        {
            Launch();
        }
    }

    /// <summary>
    /// For App, asks the Java class com.vr_launcher.plugin.VRApps to launch the package in
    /// currendId, passing the current Unity activity; AndroidJavaClass needs an Android player. For
    /// WebLink, hands currendWebAdress to the system URL handler.
    /// </summary>
    void Launch()
    {
        Debug.Log("Launching " + currentType);
        if (currentType == "App")
        {
            Debug.Log("Launching application " + currendId);
            AndroidJavaClass vrApps = new AndroidJavaClass("com.vr_launcher.plugin.VRApps");
            AndroidJavaObject activity = (new AndroidJavaClass("com.unity3d.player.UnityPlayer")).GetStatic<AndroidJavaObject>("currentActivity");
            vrApps.CallStatic<AndroidJavaObject>("launchVRApplication", activity, currendId);

        }
        else if (currentType == "WebLink")
        {
            Application.OpenURL(currendWebAdress);
        }
    }

    /// <summary>
    /// Clearing tempPoint sends the next gaze at a trigger through the null branch in Update.
    /// </summary>
    void ChangePoint()
    {
        camPos.ChangePosition(tempPoint.waypointIndex);
        tempPoint = null;
    }

   
}
