using System;
using UnityEngine;

/// <summary>
/// 물이 흐르는 땅. 흐르는 동안은 위의 막대가 물을 따라 빨리 쓰러지고 (땅 대시 속도),
/// 대시로 지나가면 물이 멈추어 보통 땅이 된다 (onChangedNormal).
/// </summary>
public class DominoLand_Stream : DominoLand
{
    public event Action onChangedNormal = delegate { };

    public bool isNormal { get; private set; }

    internal override void Initlize(DominoPack _pack, LandType _type)
    {
        base.Initlize(_pack, _type);

        // 작은 물웅덩이 : 막대가 절반쯤 쓰러지면 내려앉는다.
        var small = new GameObject("StreamLandSmall");
        small.transform.SetParent(transform);
        small.transform.localPosition = Vector3.zero;
        var anim = small.AddComponent<AnimLanding>();
        var land = small.AddComponent<StreamLandSmall>();
        land.animLanding = anim;

        StreamLandSmall previous = null;
        if (_pack.PrevPack != null && _pack.PrevPack.Land != null)
        {
            previous = _pack.PrevPack.Land.GetComponentInChildren<StreamLandSmall>();
        }
        land.Initlize(_pack, _pack.spacing * 0.5f, previous);
    }

    internal override void StepOn()
    {
        base.StepOn();

        if (!isNormal)
        {
            DominoRotationManager.Ins.SetSpeedForLandDash();
        }
    }

    internal void ChangeNormal()
    {
        if (isNormal)
        {
            return;
        }
        isNormal = true;
        LandType = LandType.Normal;
        onChangedNormal();
    }
}
