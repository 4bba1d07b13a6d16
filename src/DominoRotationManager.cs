/*
 * Keeps one shared rotation speed for domino sticks. The speed reads as zero unless play is on and
 * no pause is held. While running, Update eases the speed toward a target that hit judgements
 * raise or reset. In Limit mode, set by the dash and land methods, Update pins the speed to a
 * fixed limit instead, and SetLimitOff later snaps it to the return speed those methods chose.
 * Pause and Resume nest by count.
 */
using common;
using pstate;
using UnityEngine;

public class DominoRotationManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; OnDestroy clears it only while it still points at this instance, so a newer
    /// instance is not wiped.
    /// </summary>
    public static DominoRotationManager Ins { get; private set; }

    void Awake()
    {
        Ins = this;
    }

    void OnDestroy()
    {
        if (Ins == this)
            Ins = null;
    }

    /// <summary>
    /// Pause calls not yet matched by Resume: two Pause calls and one Resume leave 1, and the speed
    /// still reads zero.
    /// </summary>
    int m_pauseCount = 0;

    bool m_isPause = false;
    bool m_isPlaying = false;

    /// <summary>
    /// Resets current and target speed to 200 but leaves the pause count alone; only In_Stop clears
    /// it.
    /// </summary>
    public void In_Play()
    {
        mTargetSpeed = 200f;
        dominoStickRotSpeed = 200f;
        m_isPlaying = true;
    }

    public void In_Stop()
    {
        m_isPlaying = false;
        m_pauseCount = 0;
        m_isPause = false;
    }

    public void Pause()
    {
        m_pauseCount++;
        m_isPause = true;
    }

    public void Resume()
    {
        // Clamped at zero, so an extra Resume cannot drive the count negative and cancel out a
        // later Pause.
        m_pauseCount = Mathf.Max(0, m_pauseCount - 1);

        if (m_pauseCount == 0)
            m_isPause = false;

    }


    float mDominoStickRotSpeed = 200f;
    public float dominoStickRotSpeed
    {
        get
        {
            // Masks the stored value without changing it, so resuming brings back the speed stored
            // before the pause.
            if (m_isPause || !m_isPlaying)
                return 0;
            return mDominoStickRotSpeed;
        }
        set
        {
            mDominoStickRotSpeed = value;
        }
    }
    private void Update()
    {
        if (m_isPlaying && !m_isPause)
        {
            // The gap to the target shrinks by deltaTime as a fraction each frame: speed 50,
            // target 200 and deltaTime 0.02 give 53.
            dominoStickRotSpeed = Mathf.Lerp(dominoStickRotSpeed, mTargetSpeed, Time.deltaTime);

            // In Limit mode the lerp result is overwritten every frame, so target changes only
            // show after SetLimitOff.
            if (rotationType == DominoRotaionType.Limit)
            {
                dominoStickRotSpeed = mLimitSpeed;
            }
        }
       
    }


    float speedForWhenTurnToFree = 200f;
    float mTargetSpeed = 200f;
    DominoRotaionType rotationType;

    public void SetLimitOff()
    {
        // Does nothing when already Free, so repeated calls on ordinary land do not keep snapping
        // the speed.
        if (rotationType != DominoRotaionType.Free)
        {
            rotationType = DominoRotaionType.Free;
            mTargetSpeed = speedForWhenTurnToFree;
            dominoStickRotSpeed = mTargetSpeed;
        }
    }

    float mLimitSpeed;
    public void SetSpeedForDash()
    {
        rotationType = DominoRotaionType.Limit;
        mLimitSpeed = 350f;
        speedForWhenTurnToFree = 350f;
    }

    public void SetSpeedForLandDash()
    {
        rotationType = DominoRotaionType.Limit;
        mLimitSpeed = 700f;
        speedForWhenTurnToFree = 350f;
    }
    public void SetSpeedForLandBackDash()
    {
        rotationType = DominoRotaionType.Limit;
        mLimitSpeed = 50f;

        // The return speed is the current target if it is above 200, else 200: target 260 returns
        // to 260, target 180 to 200.
        if (mTargetSpeed > 200f)
        {
            speedForWhenTurnToFree = mTargetSpeed;
        }
        else
        {
            speedForWhenTurnToFree = 200f;
        }
    }

    public void SpeedEffect(HitJudgeType type)
    {
        // Miss and Bad drop the speed to 50 and reset the target to 200; Good adds 15 and Perfect
        // adds 20; other types change nothing.
        switch (type)
        {
            case HitJudgeType.Miss:
            case HitJudgeType.Bad:
                SetSpeedMiss();
                break;
            case HitJudgeType.Good:
                ChangeTargetSpeed(1.5f);
                break;
            case HitJudgeType.Perfect:
                ChangeTargetSpeed(2f);
                break;
        }
    }

    void SetSpeedMiss()
    {
        dominoStickRotSpeed = 50f;
        mTargetSpeed = 200;
    }

    /// <summary>
    /// Adds ten times the factor and caps the target at 350: 340 plus Perfect's 20 is 360, clamped
    /// to 350; a factor of zero or less is ignored.
    /// </summary>
    void ChangeTargetSpeed(float speed)
    {
        if (speed > 0)
        {
            mTargetSpeed += 10 * speed;
            if (mTargetSpeed > 350)
                mTargetSpeed = 350;
        }
    }
}
