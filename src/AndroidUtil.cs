/*
 * Launches or probes Android apps through Unity's Java bridge: both methods get the current
 * activity's package manager and ask it for a package's launch intent, treating a thrown exception
 * or a null intent as not launchable.
 */
using System;
using UnityEngine;

public class AndroidUtil : MonoBehaviour
{
    public static void RunApp(string bundleId)
    {
        bool currupt = false;

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        // A Java exception from the lookup arrives here as a managed exception, and it is caught
        // so the fallback page can still open.
        try
        {
            launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);
        }
        catch (Exception e)
        {
            currupt = true;
        }

        // When there is nothing to launch, a fallback web page opens instead of starting an
        // activity.
        if (currupt || launchIntent == null)
        {
            Application.OpenURL("https://google.com");
        }
        else
        {
            currentActivity.Call("startActivity", launchIntent);
        }

        // The Java references are released only after the intent has been used, and launchIntent
        // can be null here, hence its check.
        unity.Dispose();
        currentActivity.Dispose();
        pm.Dispose();
        if (launchIntent != null)
        {
            launchIntent.Dispose();
        }
    }

    public static bool IsAppInstalled(string bundleID)
    {

        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = pm.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (Exception e)
        {
        }
        if (launchIntent != null)
        {
            return true;
        }
        else return false;
    }
}
