/*
 * Keeps a scene-wide pool of star-explosion effects: Initlize loads the prefab and sizes the pool,
 * and PlayStarExplosion pops an effect and plays it at a position. Initlize has to run first,
 * because MakeStarExplosion instantiates the loaded prefab.
 */
using UnityEngine;

/// <summary>
/// 놀이 중 효과 모음 (객체풀)
/// </summary>
public class GameEffect : MonoBehaviour
{
    public static GameEffect Ins { get; private set; }

    public PObjPool<EffectStarExplosion> PoolEffectStarExplosion { get; private set; } = new PObjPool<EffectStarExplosion>();

    GameObject mResStarExplosion;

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
    /// 도미노 수에 맞춰 풀을 준비한다 (막대 10개에 하나)
    /// </summary>
    public void Initlize(int _dominoCount)
    {
        mResStarExplosion = Resources.Load<GameObject>("Effect/EffectStarExplosion");
        // Uses integer division, so 25 dominoes give 2, and fewer than 10 still get 1.
        PoolEffectStarExplosion.Init(MakeStarExplosion, Mathf.Max(1, _dominoCount / 10), 1);
    }

    EffectStarExplosion MakeStarExplosion()
    {
        var effect = Instantiate(mResStarExplosion, transform).GetComponent<EffectStarExplosion>();
        effect.gameObject.SetActive(false);
        return effect;
    }

    public void PlayStarExplosion(Vector3 _pos)
    {
        PoolEffectStarExplosion.Pop().Play(_pos);
    }
}
