/*
 * Tags a gazeable object with a launch type, web address and id that CameraCast reads each frame,
 * and records times when the application pauses or draws its GUI.
 */
using UnityEngine;
using System;

public class AppLaunch : MonoBehaviour
{
    public enum Type
    { WebLink, App };
    private const string ON_RESUME = "ON_RESUME";
    private const string ON_PAUSE = "ON_PAUSE";
    public bool paused = false;
    public DateTime pausedTime;
    public DateTime resumedTime;
    public Type type;
    public string webadress;
    public string id;
    private string typeName;

    void Start()
    {
        typeName = type.ToString();
    }

    public string GetTypeName()
    {
        return typeName;
    }

    void OnGUI()
    {
        // OnGUI runs on every GUI event, so while the launcher is drawing, resumedTime keeps
        // moving forward and CameraNavigation's shared record of the last launched package is
        // cleared.
        resumedTime = System.DateTime.Now;
        paused = false;
        CameraNavigation.lastPackageNameLaunched = string.Empty;
    }

    // Useful for debugging purposes
    void OnApplicationPause(bool pauseStatus)
    {
        pausedTime = System.DateTime.Now;
        paused = true;
    }
 }
