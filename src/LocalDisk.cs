/*
 * Caches the player's tutorial step, difficulty, vibration and last chapter from PlayerPrefs, and
 * writes each change straight back. Flags and per-chapter stages are read from PlayerPrefs on
 * every call. Every key is the prefix plus a name. LoadDataFromDisk rebuilds the prefix with the
 * user code, so values set before it use a prefix without a user code.
 */
using UnityEngine;

/// <summary>
/// 플레이어의 기기 설정 (PlayerPrefs). 키는 로그인한 유저 코드별로 나뉜다.
/// LoadDataFromDisk 는 로그인 후에 부른다.
/// </summary>
public class LocalDisk
{
    const string KEY_TUTORIAL_STEP = "tutorial_step";
    const string KEY_DIFFICULTY = "difficulty";
    const string KEY_VIBRATION = "vibration";
    const string KEY_SELECTED_CHAPTER = "selected_chapter";
    const string KEY_SELECTED_STAGE = "selected_stage_";
    const string KEY_FLAG = "flag_";

    string mPrefix = "disk_" + AppSetting.EXTRA_KEY + "_";

    int mTutorialStep = 0;
    Difficulty mDifficulty = Difficulty.Easy;
    bool mVibration = true;
    int mSelectedChapter = 1;

    public Difficulty difficulty
    {
        get { return mDifficulty; }
    }

    public void LoadDataFromDisk()
    {
        // Each user code gets its own keys, so switching users means calling this again.
        mPrefix = "disk_" + AppSetting.EXTRA_KEY + "_" + BackupLoginInfo.userCode + "_";

        mTutorialStep = PlayerPrefs.GetInt(Key(KEY_TUTORIAL_STEP), 0);
        // Stored as the enum's int; an unknown stored int is cast as is.
        mDifficulty = (Difficulty)PlayerPrefs.GetInt(Key(KEY_DIFFICULTY), (int)Difficulty.Easy);
        // Any stored value other than 1 reads as off, and a missing key defaults to on.
        mVibration = PlayerPrefs.GetInt(Key(KEY_VIBRATION), 1) == 1;
        mSelectedChapter = PlayerPrefs.GetInt(Key(KEY_SELECTED_CHAPTER), 1);
    }

    string Key(string _key)
    {
        return mPrefix + _key;
    }

    //-----------------------------------------------------
    //        Flag
    //-----------------------------------------------------
    public bool HasFalg(string _flag)
    {
        // A missing key or any value other than 1 reads as false.
        return PlayerPrefs.GetInt(Key(KEY_FLAG + _flag), 0) == 1;
    }

    public void SetFlag(string _flag)
    {
        PlayerPrefs.SetInt(Key(KEY_FLAG + _flag), 1);
    }

    //-----------------------------------------------------
    //        마지막으로 고른 챕터, 스테이지
    //-----------------------------------------------------
    public int GetSelectedChapter()
    {
        return mSelectedChapter;
    }

    public void SetSelectedChapter(int _chapter)
    {
        mSelectedChapter = _chapter;
        PlayerPrefs.SetInt(Key(KEY_SELECTED_CHAPTER), _chapter);
    }

    /// <summary>
    /// 이 챕터에서 마지막으로 고른 스테이지. 없으면 -1
    /// </summary>
    public int GetSelectedStage(int _chapter)
    {
        // The chapter number is appended to the key name, so chapter 3 uses prefix +
        // "selected_stage_3" and each chapter keeps its own stage.
        return PlayerPrefs.GetInt(Key(KEY_SELECTED_STAGE + _chapter), -1);
    }

    public void SetSelectedStage(int _chapter, int _stage)
    {
        PlayerPrefs.SetInt(Key(KEY_SELECTED_STAGE + _chapter), _stage);
    }

    //-----------------------------------------------------
    //        튜토리얼 (끝낸 튜토리얼 단계 0 ~ 4)
    //-----------------------------------------------------
    public int GetTutorialStep()
    {
        return mTutorialStep;
    }

    public void SetTutorialStep(int _step)
    {
        mTutorialStep = _step;
        PlayerPrefs.SetInt(Key(KEY_TUTORIAL_STEP), _step);
    }

    //-----------------------------------------------------
    //        난이도
    //-----------------------------------------------------
    public void SetDifficulty(Difficulty _difficulty)
    {
        mDifficulty = _difficulty;
        PlayerPrefs.SetInt(Key(KEY_DIFFICULTY), (int)_difficulty);

        // Subscribers are told only after both the cache and PlayerPrefs hold the new value.
        GameEvent.EventChangedDifficulty(_difficulty);
    }

    //-----------------------------------------------------
    //        진동
    //-----------------------------------------------------
    public bool IsVibrationOn()
    {
        return mVibration;
    }

    public void SetVibration(bool _on)
    {
        mVibration = _on;
        // Written as 1 or 0 to match the read in LoadDataFromDisk.
        PlayerPrefs.SetInt(Key(KEY_VIBRATION), _on ? 1 : 0);
    }
}
