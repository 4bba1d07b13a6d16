/*
 * Loads the current chapter's background clip from Resources at Bgm/bgm_chapter_{n}. PlayFadeIn
 * hands that clip to PSoundManager to fade in. ins points at the most recently awakened box and is
 * cleared only by that same box.
 */
using UnityEngine;

/// <summary>
/// 챕터별 배경음 (Resources/Bgm/bgm_chapter_{n})
/// </summary>
public class BGMBox : MonoBehaviour
{
    public static BGMBox ins { get; private set; }

    public AudioClip clipBgm;

    void Awake()
    {
        ins = this;
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void LoadBgm(int _chapter)
    {
        clipBgm = Resources.Load<AudioClip>("Bgm/bgm_chapter_" + _chapter);
    }

    public void PlayFadeIn()
    {
        PSoundManager.ins.BGM_FadeIn(clipBgm);
    }
}
