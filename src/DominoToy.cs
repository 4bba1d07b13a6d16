using System.Collections;
using UnityEngine;

/// <summary>
/// 막대가 아닌 장난감 (DominoType.Toy).
/// toyKind : "minigame" (맞으면 미니게임 시작), "goal" (마지막), 그 외는 잠깐 흔들리고 다음을 친다.
/// </summary>
public class DominoToy : DominoObject
{
    public string toyKind = "";

    internal void Initlize(DominoPack _pack, string _toyKind)
    {
        base.Initlize(_pack);
        dominoType = DominoType.Toy;
        toyKind = _toyKind;
        gameObject.name = "DominoToy_" + _toyKind;
    }

    public bool IsMiniGame
    {
        get
        {
            return toyKind == "minigame";
        }
    }

    internal override void OnHit()
    {
        if (DominoPack.NextPack == null)
        {
            // 마지막 장난감 : 끝 처리는 PlayManager 가 한다.
            return;
        }

        if (IsMiniGame && DominoPack.playManager.TryStartMiniGame(this))
        {
            // 미니게임이 끝나면 GameManager.In_Play 가 다음 팩을 친다.
            return;
        }

        StartCoroutine(Co_PassNext());
    }

    IEnumerator Co_PassNext()
    {
        yield return new WaitForSeconds(0.3f);
        DominoPack.NextPack.HitManual();
    }

    public void InActive()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }
}
