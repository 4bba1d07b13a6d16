/*
 * Offers one randomly drawn mission per difficulty before play, keeps the mission the player
 * picks, starts its checking, and reports its coin reward afterwards. The calls run in order:
 * SetMissionForSelect, then SetMission with an entry from Get_MissionForSelect, then
 * Start_Checking, then Get_Collected_Reward. The offered list and the current mission are the
 * state these steps share, reached through ins, which Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스테이지 도전 과제.
/// 놀이 전에 고를 과제를 차트(Chart_StageChallenge)에서 과제 난이도마다 하나씩 뽑고 (SetMissionForSelect),
/// 고른 과제(SetMission)를 놀이 동안 확인한다 (Start_Checking). 끝나면 성공한 과제의 보상(reward_coin)을 준다.
/// </summary>
public class StageChallenge : MonoBehaviour
{
    public static StageChallenge ins { get; private set; }

    List<StageChallengeMission> mMissionForSelect = new List<StageChallengeMission>();
    StageChallengeMission mMissionCurrent;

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

    public void SetMissionForSelect()
    {
        mMissionForSelect.Clear();
        // Clearing the current mission here means a mission chosen in an earlier round earns
        // nothing until a new one is set.
        mMissionCurrent = null;

        // 튜토리얼이 안 끝났으면 튜토리얼 과제만 (없으면 보통 과제)
        List<Chart_StageChallenge_Data> candidates = new List<Chart_StageChallenge_Data>();
        if (!TutorialSystem.IsTutorialFinished())
        {
            candidates = Chart_StageChallenge.GetTutorialMission();
        }
        // This also covers the case of unfinished tutorials with no tutorial missions in the
        // chart, so the offer falls back to the normal missions.
        if (candidates.Count == 0)
        {
            candidates = new List<Chart_StageChallenge_Data>();
            foreach (var item in Chart_StageChallenge.dicData)
            {
                if (!item.Value.IsTutorial())
                {
                    candidates.Add(item.Value);
                }
            }
        }

        // 과제 난이도별로 하나씩
        var dicByDifficulty = new SortedDictionary<int, List<Chart_StageChallenge_Data>>();
        // SortedDictionary keeps the difficulties ascending, so the offer list comes out easiest
        // first. Candidates with difficulties 2, 1, 2 give keys 1 and 2, hence two missions, index
        // 0 from difficulty 1.
        for (int i = 0; i < candidates.Count; i++)
        {
            var data = candidates[i];
            if (!dicByDifficulty.ContainsKey(data.difficulty))
            {
                dicByDifficulty.Add(data.difficulty, new List<Chart_StageChallenge_Data>());
            }
            dicByDifficulty[data.difficulty].Add(data);
        }

        foreach (var item in dicByDifficulty)
        {
            var list = item.Value;
            // The int overload of Random.Range excludes its maximum, so the index is 0 to Count-1.
            // Every list here holds at least one entry, because a list is only created just before
            // an entry is added.
            var picked = list[Random.Range(0, list.Count)];

            var mission = new StageChallengeMission();
            mission.SetId(picked.id);
            mMissionForSelect.Add(mission);
        }
    }

    public int Get_MissionForSelect_Count()
    {
        return mMissionForSelect.Count;
    }

    public StageChallengeMission Get_MissionForSelect(int _index)
    {
        // There is no bounds check, so the index must be below Get_MissionForSelect_Count.
        return mMissionForSelect[_index];
    }

    public void SetMission(StageChallengeMission _mission)
    {
        mMissionCurrent = _mission;
    }

    public StageChallengeMission Get_Mission_Current()
    {
        return mMissionCurrent;
    }

    public void Start_Checking()
    {
        if (mMissionCurrent != null)
        {
            mMissionCurrent.Start_Checking();
        }
    }

    /// <summary>
    /// 성공한 과제의 보상 (없거나 실패면 0)
    /// </summary>
    public int Get_Collected_Reward()
    {
        if (mMissionCurrent == null || !mMissionCurrent.IsSucces())
        {
            return 0;
        }

        // The reward is read from the chart entry with the current mission's id.
        return Chart_StageChallenge.dicData[mMissionCurrent.id].reward_coin;
    }
}
