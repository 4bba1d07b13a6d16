/*
 * Vibrates the device through the Android Java bridge: the activity's "vibrator" system service
 * (android.os.Vibrator), looked up once. From API 26 on it is given a one-shot VibrationEffect;
 * below that, only the length. Without the service (null) it does nothing.
 */
using UnityEngine;
namespace ToolShed.Android.OS
{
    public class Vibrator
    {
        static AndroidJavaObject s_service;

        static AndroidJavaObject service
        {
            get
            {
                if (s_service == null)
                {
                    using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    using (AndroidJavaObject activity = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        s_service = activity.Call<AndroidJavaObject>("getSystemService", "vibrator");
                    }
                }
                return s_service;
            }
        }

        /// <summary>
        /// amplitude: 1-255, or -1 for the device default.
        /// </summary>
        public static void Vibrate(long milliseconds, int amplitude)
        {
            // No vibrator service (no device behind the bridge): nothing to do.
            if (service == null)
                return;

            if (Build.Version.api >= 26)
            {
                using (AndroidJavaObject effect = VibrationEffect.CreateNativeObject(VibrationEffect.CreateOneShot(milliseconds, amplitude)))
                {
                    service.Call("vibrate", effect);
                }
            }
            else
            {
                service.Call("vibrate", milliseconds);
            }
        }
    }
}
