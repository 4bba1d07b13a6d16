/*
 * Zooms the game camera by changing its orthographic size. In_Initlize must run first, because
 * LateUpdate does nothing while mCam is null. In PLAY the target follows DominoRotationManager's
 * stick speed. In STOP the last target is kept. In both states the size eases toward the target.
 * In any other state the size is left alone.
 */
using UnityEngine;

/// <summary>
/// 도미노 속도에 따라 게임 카메라를 당기고 민다 (빠를수록 넓게).
/// 미니게임 들어갈때 지금 크기를 보관(BackupCurrentSize) 했다가 돌아오면 되돌린다(SetTargetSizeByBackup).
/// </summary>
public class DominoCameraZoom : MonoBehaviour
{
    public static DominoCameraZoom Ins { get; private set; }

    public float zoomMax = 1.3f;
    public float zoomSpeed = 2f;

    FSM mFsm = new FSM();

    Camera mCam;
    float mOriginalSize;
    float mTargetSize;
    float mBackupSize;

    void Awake()
    {
        Ins = this;
    }

    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void In_Initlize()
    {
        mCam = PGameCam.Ins.Cam;
        mOriginalSize = PGameCam.Ins.originalOrthographic;
        mTargetSize = mOriginalSize;
        mBackupSize = mOriginalSize;
        mCam.orthographicSize = mOriginalSize;

        mFsm.ChangeState(State.INITLIZE);
    }

    public void In_Play()
    {
        if (mFsm.currentState != State.PLAY)
        {
            mFsm.ChangeState(State.PLAY);
        }
    }

    public void In_Stop()
    {
        if (mFsm.currentState != State.STOP)
        {
            mFsm.ChangeState(State.STOP);
        }
    }

    public void BackupCurrentSize()
    {
        // Paired with SetTargetSizeByBackup: the size saved here is restored, both as target and
        // as current size, on return.
        mBackupSize = mCam.orthographicSize;
    }

    public void SetTargetSizeByBackup()
    {
        mTargetSize = mBackupSize;
        mCam.orthographicSize = mBackupSize;
    }

    /// <summary>
    /// 원래 크기로 : _immediately 면 바로, 아니면 천천히
    /// </summary>
    public void SetOriginalSize(bool _immediately)
    {
        In_Stop();
        mTargetSize = mOriginalSize;
        if (_immediately)
        {
            // Without this the size eases back in LateUpdate, since In_Stop keeps the STOP state
            // easing toward the target.
            mCam.orthographicSize = mOriginalSize;
        }
    }

    void LateUpdate()
    {
        if (mCam == null)
        {
            return;
        }

        if (mFsm.currentState == State.PLAY)
        {
            // 속도 200 (기본) ~ 350 (최고) 사이를 1 ~ zoomMax 배로
            float speed = DominoRotationManager.Ins.dominoStickRotSpeed;
            // Speed 275 gives t = 0.5 and a target of original × 1.15 with zoomMax 1.3. Speeds of
            // 200 or less stay at 1×, and speeds of 350 or more are capped at zoomMax.
            float t = Mathf.Clamp01((speed - 200f) / 150f);
            mTargetSize = mOriginalSize * Mathf.Lerp(1f, zoomMax, t);
        }
        else if (mFsm.currentState != State.STOP)
        {
            return;
        }

        // Unscaled time keeps the zoom moving while timeScale is 0. With zoomSpeed 2 at 60 fps,
        // each frame closes about 3.3% of the remaining gap.
        mCam.orthographicSize = Mathf.Lerp(mCam.orthographicSize, mTargetSize, Mathf.Clamp01(zoomSpeed * Time.unscaledDeltaTime));
    }
}
