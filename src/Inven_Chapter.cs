using System.Collections.Generic;

/// <summary>
/// 열린 스테이지와 점수. 서버의 챕터 정보(cmd004)로 채운다. 목록에 있는 스테이지가 열린 것이다.
/// </summary>
public class Inven_Chapter
{
    /// <summary>
    /// 한 챕터의 스테이지 수
    /// </summary>
    public const int STAGE_COUNT = 10;

    class StageInfo
    {
        public int chapter;
        public int stage;
        public int highScore;
    }

    List<StageInfo> mList = new List<StageInfo>();

    public void SetList(List<RData_ListUserChapter> _list)
    {
        mList.Clear();
        if (_list == null) return;

        for (int i = 0; i < _list.Count; i++)
        {
            var one = new StageInfo();
            one.chapter = _list[i].GetChapterCode();
            one.stage = _list[i].GetStage();
            one.highScore = _list[i].GetHighScore();
            mList.Add(one);
        }
    }

    StageInfo Find(int _chapter, int _stage)
    {
        for (int i = 0; i < mList.Count; i++)
        {
            if (mList[i].chapter == _chapter && mList[i].stage == _stage) return mList[i];
        }
        return null;
    }

    public bool IsUnLock(int _chapter, int _stage)
    {
        return Find(_chapter, _stage) != null;
    }

    public void UnLock(int _chapter, int _stage)
    {
        if (IsUnLock(_chapter, _stage)) return;

        var one = new StageInfo();
        one.chapter = _chapter;
        one.stage = _stage;
        mList.Add(one);
    }

    /// <summary>
    /// 잠긴 스테이지만 살 수 있다.
    /// </summary>
    public PResult CanOpen(int _chapter, int _stage)
    {
        var r = new PResult();
        if (IsUnLock(_chapter, _stage))
        {
            r.SetFail(ResultType.Fail, Msg.SHOP_ALREADY_HAVE);
        }
        else
        {
            r.SetSuccess();
        }
        return r;
    }

    /// <summary>
    /// 내 최고 점수. 열리지 않았으면 0
    /// </summary>
    public int GetScore(int _chapter, int _stage)
    {
        var one = Find(_chapter, _stage);
        return one == null ? 0 : one.highScore;
    }

    /// <summary>
    /// 게임 결과를 서버에 보낸 뒤 부른다. 서버처럼, 깬 판(점수 0 초과)은 다음 스테이지를 연다
    /// (챕터의 마지막 다음은 다음 챕터의 1).
    /// </summary>
    public void UpdateScore(string _score, string _chapter, string _stage)
    {
        int score = int.Parse(_score);
        int chapter = int.Parse(_chapter);
        int stage = int.Parse(_stage);

        UnLock(chapter, stage);
        var one = Find(chapter, stage);
        if (score > one.highScore) one.highScore = score;

        if (score > 0)
        {
            if (stage < STAGE_COUNT) UnLock(chapter, stage + 1);
            else UnLock(chapter + 1, 1);
        }
    }
}
