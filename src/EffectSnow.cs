/*
 * Single scene-wide holder for two snow particle systems whose start colours can be set
 * separately.
 */
using UnityEngine;



public class EffectSnow : MonoBehaviour
{
    public static EffectSnow ins { get; private set; }

    public ParticleSystem mParticleSystem1;
    public ParticleSystem mParticleSystem2;

    private void Awake()
    {
        ins = this;
    }

    private void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    internal void SetSnowColor_1(Color color)
    {
        // The main module is a struct but writes through to its particle system, so assigning a
        // copy's startColor takes effect.
        var main = mParticleSystem1.main;
        main.startColor = color;
    }

    internal void SetSnowColor_2(Color color)
    {
        var main = mParticleSystem2.main;
        main.startColor = color;
    }
}
