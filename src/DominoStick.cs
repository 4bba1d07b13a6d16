using UnityEngine;
using DG.Tweening;

/// <summary>
/// 쓰러지는 도미노 막대. 바닥을 축으로 DominoRotationManager.dominoStickRotSpeed (도/초) 로 쓰러지다가
/// 다음 팩에 닿는 각도(mStrikeAngle)가 되면 다음 팩을 친다.
/// </summary>
public class DominoStick : DominoObject
{
    public Transform body;

    FSM mFsm = new FSM();

    float mHeight = 1f;
    float mAngle;
    float mStrikeAngle = 90f;
    bool mIsTouchDomino;
    Tweener mTwnBlow;

    internal void Initlize(DominoPack _pack, float _height, float _spacing, bool _isTouch)
    {
        base.Initlize(_pack);

        dominoType = DominoType.Stick;
        mHeight = _height;
        mIsTouchDomino = _isTouch;

        // 다음 팩의 물체에 닿는 각도. 다음이 없으면 바닥까지 쓰러진다.
        mStrikeAngle = 90f;
        if (_spacing < _height)
        {
            mStrikeAngle = Mathf.Asin(_spacing / _height) * Mathf.Rad2Deg;
        }

        if (body == null)
        {
            body = new GameObject("Body").transform;
            body.SetParent(transform);
            body.localPosition = Vector3.zero;
        }
        UpdateBody();
    }

    public bool IsTouchDomino
    {
        get
        {
            return mIsTouchDomino;
        }
    }

    /// <summary>
    /// 물 흐르는 땅 위의 막대
    /// </summary>
    public bool IsStreamTouch
    {
        get
        {
            return DominoPack.Land != null && DominoPack.Land.LandType == LandType.Stream;
        }
    }

    /// <summary>
    /// 다음 물체까지 쓰러진 정도 (0 : 서있음, 1 : 다음 물체에 닿음)
    /// </summary>
    public float remainNextObejct
    {
        get
        {
            return Mathf.Clamp01(mAngle / mStrikeAngle);
        }
    }

    /// <summary>
    /// 다음 물체에 닿을때까지 남은 각도
    /// </summary>
    internal float remainAngle
    {
        get
        {
            if (mFsm.currentState == State.NULL || mFsm.currentState == State.STOP)
            {
                return mStrikeAngle;
            }
            if (mFsm.currentState == State.PLAY)
            {
                return mStrikeAngle - mAngle;
            }
            return 0;
        }
    }

    internal float strikeAngle
    {
        get
        {
            return mStrikeAngle;
        }
    }

    /// <summary>
    /// 막대 끝이 다음 물체 쪽으로 움직인 거리
    /// </summary>
    public float MovingDistToNextObject
    {
        get
        {
            return mHeight * Mathf.Sin(mAngle * Mathf.Deg2Rad);
        }
    }

    Vector3 GetPoint(float _length)
    {
        float rad = mAngle * Mathf.Deg2Rad;
        Vector3 local = new Vector3(Mathf.Sin(rad), Mathf.Cos(rad), 0) * _length;
        return DominoPack.transform.position + DominoPack.GetPackRotation() * local;
    }

    /// <summary>
    /// 막대 끝 (다음 물체와 부딪히는 곳)
    /// </summary>
    public Vector3 GetPointOfCrash()
    {
        return GetPoint(mHeight);
    }

    public Vector3 GetCenter()
    {
        return GetPoint(mHeight * 0.5f);
    }

    public Quaternion GetDominoPackStartRotation()
    {
        return DominoPack.GetPackRotation();
    }

    internal override void OnHit()
    {
        if (mFsm.currentState == State.NULL || mFsm.currentState == State.STOP)
        {
            mFsm.ChangeState(State.PLAY);
        }
    }

    void Update()
    {
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }

        mAngle += DominoRotationManager.Ins.dominoStickRotSpeed * Time.deltaTime;
        if (mAngle >= mStrikeAngle)
        {
            mAngle = mStrikeAngle;
            UpdateBody();

            mFsm.ChangeState(State.SUCCESS);
            DominoPack.OnStickStrike(this);
            return;
        }

        UpdateBody();
    }

    void UpdateBody()
    {
        body.localRotation = Quaternion.Euler(0, 0, -mAngle);
    }

    /// <summary>
    /// 대시에 맞아 날아간다 (더 이상 쓰러지지 않는다)
    /// </summary>
    public void BlowAway_ByDash()
    {
        if (mFsm.currentState == State.ForceOut)
        {
            return;
        }
        mFsm.ChangeState(State.ForceOut);

        PUtil.KillTween(ref mTwnBlow);
        mTwnBlow = body.DOLocalMove(new Vector3(3f, 4f, 0), 0.4f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            body.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// 막대와 팩의 장식까지 모두 날린다.
    /// </summary>
    public void BLowAwayAll()
    {
        BlowAway_ByDash();

        var bats = DominoPack.GetComponentsInChildren<DominoDeco_Bat>();
        for (int i = 0; i < bats.Length; i++)
        {
            bats[i].FlyAway();
        }
    }

    internal override void OnHitByDash()
    {
        BlowAway_ByDash();
    }

    void OnDestroy()
    {
        PUtil.KillTween(ref mTwnBlow);
    }
}
