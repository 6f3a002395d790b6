// Stand-in for the phone's Java side: AndroidJavaClass reaches, by its full name, a class of this
// file instead of a Java class; VRApps stands for the launcher's plugin and the installed VR apps,
// which the host lists. No phone runs here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>A Java object, such as the activity.</summary>
    public class AndroidJavaObject
    {
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className, true);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)type.GetMethod(methodName).Invoke(null, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)type.GetField(fieldName).GetValue(null);
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();
    }
}

namespace com.vr_launcher.plugin
{
    public static class VRApps
    {
        /// <summary>The installed VR apps, in the order the phone lists them; the host fills it.</summary>
        public static readonly List<(string label, string packageName, byte[] icon)> installed = new List<(string, string, byte[])>();
        /// <summary>The package launchVRApplication last started.</summary>
        public static string launchedPackage;
        public static bool serviceStarted;

        public static int getVRAppsCount(AndroidJavaObject activity)
        {
            return installed.Count;
        }

        public static string getVrAppLabel(AndroidJavaObject activity, int index)
        {
            return installed[index].label;
        }

        public static string getVrAppPackageName(AndroidJavaObject activity, int index)
        {
            return installed[index].packageName;
        }

        public static byte[] getVrAppIcon(AndroidJavaObject activity, int index)
        {
            return installed[index].icon;
        }

        public static AndroidJavaObject launchVRApplication(AndroidJavaObject activity, string packageName)
        {
            launchedPackage = packageName;
            Debug.Log("VRApps: started " + packageName);
            return null;
        }

        public static AndroidJavaObject launchService(AndroidJavaObject activity)
        {
            serviceStarted = true;
            Debug.Log("VRApps: return service started");
            return null;
        }
    }
}
