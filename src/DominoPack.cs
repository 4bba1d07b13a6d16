using UnityEngine;

/// <summary>
/// 도미노 한 칸 : 땅(DominoLand) 과 그 위의 물체(DominoObject) 하나.
/// 앞의 막대가 닿으면 HitManual, 대시로 지나가면 HitByDash.
/// </summary>
public class DominoPack : MonoBehaviour
{
    public float spacing { get; private set; }

    public DominoPack NextPack { get; internal set; }
    public DominoPack PrevPack { get; internal set; }

    public DominoObject dominoObject { get; private set; }
    public DominoLand Land { get; private set; }

    public PlayManager playManager { get; private set; }

    /// <summary>
    /// 도미노가 이 팩까지 왔다 (쓰러지기 시작했거나 대시로 지나갔다)
    /// </summary>
    public bool isHit { get; private set; }

    /// <summary>
    /// 닿기 전에 터치로 판정을 받은 터치 막대 : 닿으면 기다리지 않고 바로 쓰러진다.
    /// </summary>
    internal HitJudgeType preJudge = HitJudgeType.Null;

    internal void Initlize(PlayManager _manager, float _spacing)
    {
        playManager = _manager;
        spacing = _spacing;
    }

    internal void MakeLand(LandType _type)
    {
        var go = new GameObject("DominoLand_" + _type);
        if (_type == LandType.Stream)
        {
            var stream = go.AddComponent<DominoLand_Stream>();
            Land = stream;
            stream.Initlize(this, _type);
        }
        else
        {
            Land = go.AddComponent<DominoLand>();
            Land.Initlize(this, _type);
        }
    }

    internal void MakeObject(DominoType _type, bool _isTouch, string _toyKind, float _height)
    {
        switch (_type)
        {
            case DominoType.Stick:
                {
                    var stick = new GameObject(_isTouch ? "DominoStick_Touch" : "DominoStick").AddComponent<DominoStick>();
                    dominoObject = stick;
                    stick.Initlize(this, _height, spacing, _isTouch);
                }
                break;
            case DominoType.Toy:
                {
                    var toy = new GameObject("DominoToy").AddComponent<DominoToy>();
                    dominoObject = toy;
                    toy.Initlize(this, _toyKind);
                }
                break;
            default:
                {
                    dominoObject = new GameObject("DominoEmpty").AddComponent<DominoObject>();
                    dominoObject.Initlize(this);
                }
                break;
        }
    }

    public DominoLand DominoLand
    {
        get
        {
            return Land;
        }
    }

    public DominoStick DominoStick_unSafe
    {
        get
        {
            return dominoObject as DominoStick;
        }
    }

    /// <summary>
    /// 다음 팩의 막대 (다음 팩이 막대가 아니면 null)
    /// </summary>
    public DominoStick NextPack_Stick
    {
        get
        {
            if (NextPack == null)
            {
                return null;
            }
            return NextPack.DominoStick_unSafe;
        }
    }

    public bool IsTouchPack
    {
        get
        {
            var stick = DominoStick_unSafe;
            return stick != null && stick.IsTouchDomino;
        }
    }

    public Quaternion GetPackRotation()
    {
        return transform.rotation;
    }

    /// <summary>
    /// 도미노가 이 팩에 왔다 : 물체가 쓰러지기 시작한다.
    /// </summary>
    public void HitManual()
    {
        if (isHit)
        {
            return;
        }
        isHit = true;

        playManager.OnNewHitPack(this, false);

        dominoObject.OnHit();
    }

    /// <summary>
    /// 대시로 지나감 : 물체는 날아간다.
    /// </summary>
    public void HitByDash()
    {
        if (Land is DominoLand_Stream)
        {
            (Land as DominoLand_Stream).ChangeNormal();
        }

        if (isHit)
        {
            dominoObject.OnHitByDash();
            return;
        }
        isHit = true;

        playManager.OnNewHitPack(this, true);

        dominoObject.OnHitByDash();
    }

    /// <summary>
    /// 이 팩의 막대가 다음 팩에 닿았다.
    /// </summary>
    internal void OnStickStrike(DominoStick _stick)
    {
        playManager.OnStickStrike(_stick);
    }
}
