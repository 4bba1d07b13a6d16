using UnityEngine;

/// <summary>
/// Moves the game camera after the play's current domino object (GamePlayerInfo.lastPlayObject).
/// The camera keeps the offset it had from the first object it saw, so the scene's framing stays.
/// Stop ends the following; Pause and Resume hold it in between.
/// </summary>
public class DominoObjectTracker : MonoBehaviour
{
    public float followSpeed = 5f;

    Transform mCam;
    PlayManager mPlayManager;
    bool mPlay;
    bool mPause;
    bool mHasOffset;
    Vector3 mOffset;

    internal void Initlize(Transform _cam)
    {
        mCam = _cam;
    }

    internal void Follow(PlayManager _manager)
    {
        mPlayManager = _manager;
        mPlay = true;
        mPause = false;
    }

    public void Pause()
    {
        mPause = true;
    }

    public void Resume()
    {
        mPause = false;
    }

    public void Stop()
    {
        mPlay = false;
        mPause = false;
    }

    /// <summary>
    /// 대상 위치로 바로 이동
    /// </summary>
    public void SetPosForTarget()
    {
        Vector3 pos;
        if (GetTargetPosition(out pos))
        {
            mCam.position = pos;
        }
    }

    bool GetTargetPosition(out Vector3 _pos)
    {
        _pos = Vector3.zero;

        if (mPlayManager == null)
        {
            return false;
        }

        DominoObject target = mPlayManager.playerInfo.lastPlayObject;
        if (target == null)
        {
            return false;
        }

        Vector3 targetPos = target.transform.position;
        if (!mHasOffset)
        {
            mHasOffset = true;
            mOffset = mCam.position - targetPos;
            mOffset.z = 0;
        }

        _pos = targetPos + mOffset;
        _pos.z = mCam.position.z;
        return true;
    }

    void LateUpdate()
    {
        if (!mPlay || mPause)
        {
            return;
        }

        Vector3 pos;
        if (GetTargetPosition(out pos))
        {
            mCam.position = Vector3.Lerp(mCam.position, pos, Mathf.Clamp01(followSpeed * Time.deltaTime));
        }
    }
}
