/*
 * Keeps one highlighted difficulty button in sync with the saved difficulty. Initlize gathers
 * child items once, highlights the saved value and subscribes to onChangedDifficulty; a click only
 * writes the choice to disk, and the highlight moves when the event calls OnChangedDifiiculty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UiDifficultyRoot : MonoBehaviour {
    Dictionary<Difficulty, UiDifficultyItem> mItems = new Dictionary<Difficulty, UiDifficultyItem>();
    internal UiDifficultyItem lastSelectedItem;
    bool mActiveEvent = false;

    public void Initlize() {
        if(mItems.Count == 0) {
            UiDifficultyItem[] items = GetComponentsInChildren<UiDifficultyItem>(true);
            foreach(UiDifficultyItem item in items) {
                // Two children with the same difficultyType make Add throw.
                mItems.Add(item.difficultyType, item);
                item.Initlize(this);
            }

            OnChangedDifiiculty(LocalPlayer.ins.localDisk.difficulty);
        }
        AddEvent();
    }

    void OnDestroy() {
        RevEvent();
    }

    internal void Select(UiDifficultyItem _uiDifficultyItem) {
        LocalPlayer.ins.localDisk.SetDifficulty(_uiDifficultyItem.difficultyType);
    }

    void AddEvent() {
        // The flag keeps repeated Initlize calls from subscribing the handler twice.
        if(!mActiveEvent) {
            mActiveEvent = true;
            GameEvent.ins.onChangedDifficulty += OnChangedDifiiculty;
        }
    }

    void RevEvent() {
        if(mActiveEvent) {
            mActiveEvent = false;
            if(GameEvent.ins != null) {
                GameEvent.ins.onChangedDifficulty -= OnChangedDifiiculty;
            }
        }
    }

    void OnChangedDifiiculty(Difficulty _difficulty) {
        if(lastSelectedItem != null && lastSelectedItem.difficultyType == _difficulty) {
            return;
        }

        if(lastSelectedItem != null) {
            lastSelectedItem.Selected(false);
        }

        // Throws if no child item has this difficulty.
        lastSelectedItem = mItems[_difficulty];
        lastSelectedItem.Selected(true);
    }
}
