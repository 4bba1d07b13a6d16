using System.Collections;
using UnityEngine;

/// <summary>
/// 사운드 매니저
/// One AudioSource for the BGM and one for effects. The mute switches are kept in PlayerPrefs, so
/// they last across starts. Built once under PETC and kept across scenes.
/// </summary>
public class PSoundManager : MonoBehaviour
{
    public static PSoundManager ins { get; private set; }

    private const string KEY_MUTE_BGM = "PSoundManager_MuteBgm";
    private const string KEY_MUTE_EFFECT = "PSoundManager_MuteEffect";

    public float bgmVolume = 1f;
    public float effectVolume = 1f;
    public float fadeTime = 1f;

    private AudioSource mBgmSource;
    private AudioSource mEffectSource;

    private bool mMuteBgm;
    private bool mMuteEffect;

    public static void Ready()
    {
        if (ins == null)
        {
            ins = Instantiate(Resources.Load<GameObject>("PUi/PSoundManager"), PETC.ins.transform).GetComponent<PSoundManager>();
            ins.Initlize_();
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    private void Initlize_()
    {
        mBgmSource = gameObject.AddComponent<AudioSource>();
        mBgmSource.loop = true;

        mEffectSource = gameObject.AddComponent<AudioSource>();
        mEffectSource.loop = false;
        mEffectSource.volume = effectVolume;

        mMuteBgm = PlayerPrefs.GetInt(KEY_MUTE_BGM, 0) == 1;
        mMuteEffect = PlayerPrefs.GetInt(KEY_MUTE_EFFECT, 0) == 1;
        mBgmSource.mute = mMuteBgm;
        mEffectSource.mute = mMuteEffect;
    }

    public bool muteBgm
    {
        get
        {
            return mMuteBgm;
        }
        set
        {
            mMuteBgm = value;
            mBgmSource.mute = value;
            PlayerPrefs.SetInt(KEY_MUTE_BGM, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public bool muteEffect
    {
        get
        {
            return mMuteEffect;
        }
        set
        {
            mMuteEffect = value;
            mEffectSource.mute = value;
            PlayerPrefs.SetInt(KEY_MUTE_EFFECT, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    //==================
    // BGM
    //==================

    /// <summary>
    /// Starts the clip from silence and raises it to bgmVolume.
    /// </summary>
    public void BGM_FadeIn(AudioClip _clip)
    {
        StopAllCoroutines();
        mBgmSource.Stop();
        mBgmSource.clip = _clip;
        mBgmSource.volume = 0;
        mBgmSource.Play();
        StartCoroutine(Co_Volume(bgmVolume, fadeTime, false));
    }

    /// <summary>
    /// Lowers the BGM to silence and stops it.
    /// </summary>
    public void BGM_FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(Co_Volume(0, fadeTime, true));
    }

    /// <summary>
    /// Fades out what is playing, then fades the clip in.
    /// </summary>
    public void PlayBgmFade(AudioClip _clip)
    {
        StopAllCoroutines();
        StartCoroutine(Co_PlayBgmFade(_clip));
    }

    public void StopBGM()
    {
        StopAllCoroutines();
        mBgmSource.Stop();
        mBgmSource.volume = 0;
    }

    private IEnumerator Co_PlayBgmFade(AudioClip _clip)
    {
        if (mBgmSource.isPlaying)
        {
            yield return Co_Volume(0, fadeTime * 0.5f, true);
        }

        mBgmSource.clip = _clip;
        mBgmSource.volume = 0;
        mBgmSource.Play();
        yield return Co_Volume(bgmVolume, fadeTime, false);
    }

    // 실제 시간으로 볼륨 변경 (timeScale 0 에서도 진행)
    private IEnumerator Co_Volume(float _to, float _time, bool _stopAtEnd)
    {
        yield return PUtil.Co_Lerp(mBgmSource.volume, _to, _time, v => mBgmSource.volume = v);

        if (_stopAtEnd)
        {
            mBgmSource.Stop();
        }
    }

    //==================
    // Effect
    //==================

    public void PlayOneShot(AudioClip _clip)
    {
        mEffectSource.PlayOneShot(_clip, effectVolume);
    }
}
