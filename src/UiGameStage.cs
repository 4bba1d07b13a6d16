/*
 * One chapter page of stage buttons. Initlize sets the chapter, prepares the difficulty root and
 * each item, then recalls the saved sub-stage; clicks reach Selected, which refuses stages still
 * closed by the tutorial, highlights an unlocked stage on the first click and starts it on the
 * second, and requests a purchase of a locked stage once the tutorial is finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiGameStage : MonoBehaviour {
    public UiGameStageItem selectedItem;
    public int chapter {
        get; private set;
    }
    UiGameStageItem mTryBuyStage;
    List<UiGameStageItem> mItems;
    UiDifficultyRoot uiDifficultyRoot;

    internal void Selected(UiGameStageItem _item) {

        if(TutorialSystem.IsTutorialLockStage(_item.chapter, _item.subStage)) {
            int tutoStep = LocalPlayer.ins.localDisk.GetTutorialStep();
            bool openStage = TutorialSystem.IsOpenStage_ForTutorial(_item.chapter, _item.subStage, tutoStep);

            if(openStage == false) {
                // The notice names the stage before this one in chapter 1, e.g. subStage 3 gives
                // the values 1 and 2.
                int c = 1;
                int s = _item.subStage - 1;
                string msg = string.Format(Msg.TUTO_FIRST_COMPLETE_TUTORIAL_FOR_STAGE, c, s);
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, msg, AskType.Yes, null);
                return;
            }
        }

        if(LocalPlayer.ins.inven_chapter.IsUnLock(_item.chapter, _item.subStage)) {
            {
                // The choice is saved on every click of an unlocked stage, whether it is only
                // highlighted or started.
                LocalPlayer.ins.localDisk.SetSelectedStage(_item.chapter, _item.subStage);
                LocalPlayer.ins.localDisk.SetSelectedChapter(_item.chapter);
            }


            if(selectedItem == _item) {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                // The analytics key is the chapter number as text and the value is the sub-stage.
                parameters.Add(chapter.ToString(), selectedItem.subStage);
                UnityEngine.Analytics.Analytics.CustomEvent("Play", parameters);

                LocalPlayer.ins.SetStage(chapter, selectedItem.subStage);
                MainScene.ins.In_StartGame();
                return;
            } else {
                if(selectedItem != null) {
                    selectedItem.Selected(false);
                }

                selectedItem = _item;
                selectedItem.Selected(true);

                GameEvent.Event_Ui_SelectedStage(selectedItem.chapter, selectedItem.subStage);
            }
        } else {
            if(!TutorialSystem.IsTutorialFinished()) {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, "튜토리얼 완료 후 구매가능합니다", AskType.Yes, null);
                return;
            }
            BuyStage(_item);
        }

    }

    private void BuyStage(UiGameStageItem _item) {
        // The item is kept for the purchase callback; a new purchase before the result arrives
        // replaces it.
        mTryBuyStage = _item;
        BuyManager.ins.BuyStage(mTryBuyStage.chapter, mTryBuyStage.subStage, BuyStage_Result);
    }

    private void BuyStage_Result(PResult _result) {
        if(_result.isSuccess) {
            mTryBuyStage.UnLockStage();
        }
    }

    /// <summary>
    /// Replays the selected animation on the remembered item; nothing plays when selectedItem is
    /// null.
    /// </summary>
    internal void Default_Item_Animation() {
        for(int i = 0; i < mItems.Count; i++) {
            if(mItems[i] == selectedItem) {
                mItems[i].PlaySelectedAnimation();
            }
        }
    }

    public void Initlize(int _chapter) {
        chapter = _chapter;
        mItems = new List<UiGameStageItem>(transform.GetComponentsInChildren<UiGameStageItem>(true));

        // The difficulty root is initialized before the items, and the saved selection is looked
        // up last.
        Initlize_Difficulty();

        for(int i = 0; i < mItems.Count; i++) {
            mItems[i].Initlize(chapter);
        }

        SelectedItemDefault();
    }

    private void SelectedItemDefault() {
        int stage = LocalPlayer.ins.localDisk.GetSelectedStage(chapter);
        if(stage == -1) {
            selectedItem = null;
            return;
        }

        // Only the field is set; no highlight plays here, so Default_Item_Animation does that
        // later.
        selectedItem = GetUiGameStageItem(stage);
    }

    private UiGameStageItem GetUiGameStageItem(int _stage) {
        if(_stage == -1) {
            return null;
        }

        // Returns the first item with the matching subStage, or null when none matches.
        for(int i = 0; i < mItems.Count; i++) {
            if(mItems[i].subStage == _stage) {
                return mItems[i];
            }
        }
        return null;
    }

    private void Initlize_Difficulty() {
        uiDifficultyRoot = GetComponentInChildren<UiDifficultyRoot>();
        uiDifficultyRoot.Initlize();
    }

    internal bool IsSelected(UiGameStageItem _item) {
        return selectedItem == _item;
    }
}
