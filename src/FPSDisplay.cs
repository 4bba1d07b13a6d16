using System.Collections;
using UnityEngine;

/// <summary>
/// Displays the current FPS on screen
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    /// <summary>
    /// How often the FPS is updated (in seconds)
    /// </summary>
    public float frequency = 0.5f;

    public int FramesPerSec { get; protected set; }
    public UILabel lbFps;

    private void Start()
    {
        StartCoroutine(FPS());
    }

    private IEnumerator FPS()
    {
        // Infinite loop executed every "frequency" seconds.
        while (true)
        {
            // Update the FPS
            int lastFrameCount = Time.frameCount;
            // Real time is measured instead of trusting the wait, because the wait resumes only on
            // a frame. For example, 30 frames over 0.5 seconds gives 60 fps.
            float lastTime = Time.realtimeSinceStartup;
            // WaitForSeconds uses scaled time, so with a time scale of zero the display stops
            // updating.
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);

            // Display it
            lbFps.text = FramesPerSec.ToString() + " fps";
        }
    }
}
