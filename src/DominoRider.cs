/*
 * Moves a target transform along the pack chain at a fixed speed. Each Update steps toward the
 * next object's pack position, optionally copying that pack's rotation. On arrival the next object
 * becomes current, onChanged gets it, and the following object is looked up. When no next pack
 * exists the rider stays put. In_Stop drops the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 대상(Transform)을 도미노 줄을 따라 다음 물체들로 옮긴다.
/// 새 물체에 닿을 때마다 onChanged(물체) 를 부른다. 줄이 끝나면 마지막 물체에서 멈춘다.
/// </summary>
public class DominoRider : MonoBehaviour
{
    FSM mFsm = new FSM();

    bool mSyncRotation;
    float mSpeed;
    DominoObject mCurrent;
    DominoObject mNext;
    Transform mTarget;
    Action<DominoObject> mOnChanged;

    public void In_Play(bool _syncRotation, float _speed, DominoObject _start, Transform _target, Action<DominoObject> _onChanged)
    {
        mFsm.ChangeState(State.PLAY);

        mSyncRotation = _syncRotation;
        mSpeed = _speed;
        mCurrent = _start;
        mTarget = _target;
        mOnChanged = _onChanged;

        // A null start, or a start on the last pack, leaves mNext null, so Update never moves the
        // target.
        mNext = GetNext(mCurrent);
    }

    public void In_Stop()
    {
        if (mFsm.currentState == State.STOP)
        {
            return;
        }
        mFsm.ChangeState(State.STOP);
        mOnChanged = null;
    }

    DominoObject GetNext(DominoObject _obj)
    {
        if (_obj == null || _obj.DominoPack.NextPack == null)
        {
            return null;
        }
        return _obj.DominoPack.NextPack.dominoObject;
    }

    void Update()
    {
        if (mFsm.currentState != State.PLAY || mNext == null)
        {
            return;
        }

        Vector3 dest = mNext.GetHitBottom();
        // MoveTowards never overshoots, so the equality check below becomes true exactly on the
        // frame the target arrives.
        mTarget.position = Vector3.MoveTowards(mTarget.position, dest, mSpeed * Time.deltaTime);
        if (mSyncRotation)
        {
            mTarget.rotation = mNext.DominoPack.GetPackRotation();
        }

        if (mTarget.position == dest)
        {
            mCurrent = mNext;
            mNext = GetNext(mCurrent);

            if (mOnChanged != null)
            {
                mOnChanged(mCurrent);
            }
        }
    }
}
