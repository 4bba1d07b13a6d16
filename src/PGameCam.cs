/*
 * Awake stores the Camera, creates the scissor helper and adds a DominoObjectTracker tied to this
 * transform. Initlize must run after Awake to record the starting orthographic size. A shake moves
 * the camera by a random offset that shrinks over shakeTime. mShakeOffset holds the offset
 * currently applied, so each frame replaces it rather than adding to it, and the camera returns to
 * its base position at the end.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The scene's game camera (on the object carrying the Camera). Initlize keeps the original
/// orthographic size and the visible sizes; FollowDominoObject makes the camera follow the play.
/// </summary>
public class PGameCam : MonoBehaviour
{
    public static PGameCam Ins { get; private set; }

    public Camera Cam { get; private set; }

    public float originalOrthographic { get; private set; }

    public CameraScissor cameraScissor { get; private set; }

    public DominoObjectTracker dominoObjectTracker { get; private set; }

    public float shakeTime = 0.3f;
    public float shakePower = 0.3f;

    Vector3 mShakeOffset;

    void Awake()
    {
        Ins = this;
        Cam = GetComponent<Camera>();
        cameraScissor = new CameraScissor();
        dominoObjectTracker = gameObject.AddComponent<DominoObjectTracker>();
        dominoObjectTracker.Initlize(transform);
    }

    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void Initlize()
    {
        originalOrthographic = Cam.orthographicSize;
        cameraScissor.Initlize(Cam);
    }

    public void FollowDominoObject(PlayManager _manager)
    {
        dominoObjectTracker.Follow(_manager);
    }

    public void ShakeCamera()
    {
        StopAllCoroutines();
        // Removing any leftover offset first means a shake that interrupts another starts from the
        // unshaken position.
        transform.position -= mShakeOffset;
        mShakeOffset = Vector3.zero;
        StartCoroutine(Co_Shake());
    }

    IEnumerator Co_Shake()
    {
        float time = 0;
        while (time < shakeTime)
        {
            // 시간이 지날수록 약하게
            float power = shakePower * (1 - time / shakeTime);
            // With shakePower 0.3 and half of shakeTime gone, power is 0.15, so x and y each move
            // by up to ±0.15.
            Vector3 offset = new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0);
            transform.position += offset - mShakeOffset;
            mShakeOffset = offset;

            yield return null;
            time += Time.deltaTime;
        }

        // Takes off the last offset so the camera ends exactly where the shake started.
        transform.position -= mShakeOffset;
        mShakeOffset = Vector3.zero;
    }
}
