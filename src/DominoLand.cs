using System;
using UnityEngine;

/// <summary>
/// 팩 아래의 땅. 도미노가 이 팩에 오면 onStepOn, 다음 팩으로 넘어가면 onStepOut.
/// 땅의 종류(LandType)에 따라 Runner_LandInteraction 이 속도를 바꾼다.
/// </summary>
public class DominoLand : MonoBehaviour
{
    public LandType LandType { get; protected set; } = LandType.Normal;

    public event Action onStepOn = delegate { };
    public event Action onStepOut = delegate { };

    bool mIsStepOn;

    internal virtual void Initlize(DominoPack _pack, LandType _type)
    {
        LandType = _type;
        transform.SetParent(_pack.transform);
        transform.localPosition = new Vector3(0, -0.1f, 0);
        transform.localRotation = Quaternion.identity;
    }

    public Vector3 GetCenter()
    {
        return transform.position;
    }

    internal virtual void StepOn()
    {
        if (mIsStepOn)
        {
            return;
        }
        mIsStepOn = true;
        onStepOn();
    }

    internal virtual void StepOut()
    {
        if (!mIsStepOn)
        {
            return;
        }
        mIsStepOn = false;
        onStepOut();
    }
}
