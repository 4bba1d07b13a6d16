/*
 * One difficulty button: a press shows or hides its highlight unless the root already has it
 * selected, and a click hands it to the root; Initlize must run first to set that root.
 */
using UnityEngine;

public class UiDifficultyItem : MonoBehaviour {
    public Difficulty difficultyType = Difficulty.Easy;
    UiDifficultyRoot mUiDifficultyRoot;
    public GameObject selectEffect;

    public void Initlize(UiDifficultyRoot _root) {
        mUiDifficultyRoot = _root;
    }

    void OnPress(bool isPress) {
        if(mUiDifficultyRoot.lastSelectedItem == this) {
            return;
        }
        Selected(isPress);
    }

    public void Selected(bool isPress) {
        selectEffect.SetActive(isPress);
    }

    void OnClick() {
        mUiDifficultyRoot.Select(this);
    }
}
