using UnityEngine;

/// <summary>
/// 도미노 팩 위에 놓인 물체 (막대, 장난감).
/// </summary>
public class DominoObject : MonoBehaviour
{
    public DominoPack DominoPack { get; private set; }

    public DominoType dominoType { get; protected set; } = DominoType.Empty;

    internal virtual void Initlize(DominoPack _pack)
    {
        DominoPack = _pack;
        transform.SetParent(_pack.transform);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 물체가 서 있는 바닥 (대시할때 달리는애가 나타나는 자리)
    /// </summary>
    public Vector3 GetHitBottom()
    {
        return DominoPack.transform.position;
    }

    /// <summary>
    /// 앞의 도미노에 맞았다.
    /// </summary>
    internal virtual void OnHit()
    {
        // 빈 자리 : 바로 다음으로 넘긴다.
        if (DominoPack.NextPack != null)
        {
            DominoPack.NextPack.HitManual();
        }
    }

    internal virtual void OnHitByDash()
    {
    }
}
