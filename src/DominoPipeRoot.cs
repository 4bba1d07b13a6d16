/*
 * Builds a stage's row of domino packs from StageData. Make creates the root at the start position
 * and calls Build. Build adds one pack per token, spaced along local x, links it to its
 * neighbours, and gives it a land and an object parsed from that token. Ins points at the latest
 * awakened root.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스테이지의 도미노 줄 전체. 스테이지 데이터(StageData)로 팩을 차례로 만든다.
/// firstDominoPack 은 시작 장치가 치는 첫 팩이다.
/// </summary>
public class DominoPipeRoot : MonoBehaviour
{
    public static DominoPipeRoot Ins { get; private set; }

    List<DominoPack> mPacks = new List<DominoPack>();

    public DominoPack firstDominoPack { get; private set; }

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

    /// <summary>
    /// 만든 도미노 (막대) 수
    /// </summary>
    public int makeDominoNumber { get; private set; }

    /// <summary>
    /// 팩 수 (UiGoal 진행률의 분모)
    /// </summary>
    public int TotalPackCount
    {
        get
        {
            return mPacks.Count;
        }
    }

    internal static DominoPipeRoot Make(PlayManager _manager, StageData _data, Vector3 _startPos)
    {
        var root = new GameObject("DominoPipeRoot").AddComponent<DominoPipeRoot>();
        // The root is placed before Build so that every pack's local x is taken from the start
        // position.
        root.transform.position = _startPos;
        root.Build(_manager, _data);
        return root;
    }

    void Build(PlayManager _manager, StageData _data)
    {
        DominoPack prev = null;
        for (int i = 0; i < _data.packs.Count; i++)
        {
            string token = _data.packs[i];

            var pack = new GameObject("DominoPack_" + i).AddComponent<DominoPack>();
            pack.transform.SetParent(transform);
            // Pack i sits at i × spacing. With spacing 1.5, pack 3 is at local x 4.5.
            pack.transform.localPosition = new Vector3(i * _data.spacing, 0, 0);
            pack.transform.localRotation = Quaternion.identity;
            pack.Initlize(_manager, _data.spacing);

            // The links are set before MakeLand because a stream land reads PrevPack.Land while it
            // initializes.
            pack.PrevPack = prev;
            if (prev != null)
            {
                prev.NextPack = pack;
            }

            bool isTouch;
            string toyKind;
            DominoType type = StageData.ParseType(token, out isTouch, out toyKind);

            pack.MakeLand(StageData.ParseLand(token));
            pack.MakeObject(type, isTouch, toyKind, _data.height);

            if (type == DominoType.Stick)
            {
                // Only sticks are counted, so this can be lower than TotalPackCount when the row
                // holds toys or empty packs.
                makeDominoNumber++;
            }

            mPacks.Add(pack);
            prev = pack;
        }

        // With no tokens firstDominoPack stays null.
        if (mPacks.Count > 0)
        {
            firstDominoPack = mPacks[0];
        }
    }

    public DominoPack GetFirstDominoPackInFirstPipe()
    {
        return firstDominoPack;
    }
}
