/*
 * A one-shot vibration (length in milliseconds and amplitude 1-255, or -1 for the device default).
 * CreateNativeObject builds the matching android.os.VibrationEffect through the Android Java
 * bridge; that class exists from API 26 on, so below it the result is null and Vibrator falls
 * back to the plain length.
 */
using UnityEngine;
namespace ToolShed.Android.OS
{
    public class VibrationEffect
    {
        public long milliseconds { get; private set; }
        public int amplitude { get; private set; }

        public static VibrationEffect CreateOneShot(long milliseconds, int amplitude)
        {
            VibrationEffect effect = new VibrationEffect();
            effect.milliseconds = milliseconds;
            effect.amplitude = amplitude;
            return effect;
        }

        /// <summary>
        /// The Java object for this effect, or null below API 26. The caller owns (disposes) it.
        /// </summary>
        public static AndroidJavaObject CreateNativeObject(VibrationEffect effect)
        {
            if (Build.Version.api < 26)
                return null;

            using (AndroidJavaClass ajc = new AndroidJavaClass("android.os.VibrationEffect"))
            {
                return ajc.CallStatic<AndroidJavaObject>("createOneShot", effect.milliseconds, effect.amplitude);
            }
        }
    }
}
