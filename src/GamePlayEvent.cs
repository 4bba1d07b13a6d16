/*
 * Keeps one GamePlayEvent per PlayerType, each created on a child object under that type's
 * PlayManager. The PlayManager for the type must already exist when MakeInstance runs. Callers
 * look up the per-type instance through GetInstance and subscribe to hits on new domino packs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class GamePlayEvent : MonoBehaviour
{
    public static GamePlayEvent Ins { get; private set; }

    public PlayerType onwer { get; private set; }

    static Dictionary<PlayerType, GamePlayEvent> mDicInstance = new Dictionary<PlayerType, GamePlayEvent>();

    public static void MakeInstance(PlayerType type)
    {
        var target = PlayManager.GetInstance(type);
        var go = new GameObject("GamePlayEvent");
        go.transform.SetParent(target.transform);

        // Awake runs inside AddComponent, so Ins is already set before onwer is assigned on the
        // next line.
        var ev = go.AddComponent<GamePlayEvent>();
        ev.onwer = type;

        // Dictionary.Add throws if this type is still registered. The previous instance must be
        // destroyed first, since only OnDestroy removes its entry.
        mDicInstance.Add(type, ev);
    }

    public static GamePlayEvent GetInstance(PlayerType type)
    {
        if (!mDicInstance.ContainsKey(type))
        {
            return null;
        }

        return mDicInstance[type];
    }

    private void Awake()
    {
        Ins = this;
    }

    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }

        if (mDicInstance.ContainsKey(onwer))
        {
            mDicInstance.Remove(onwer);
        }
    }

    /// <summary>
    /// Starting with an empty handler means EventNewHitDominoPack can raise the event with no null
    /// check, even when nothing has subscribed.
    /// </summary>
    public event Action<DominoPack> onNewHitDominoPack = (DominoPack _pack) => { };
    public void EventNewHitDominoPack(DominoPack _pack)
    {
        onNewHitDominoPack(_pack);
    }

}
