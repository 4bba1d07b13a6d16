/*
 * One stage button in a chapter page. Awake finds its page and Animator via GetComponentInParent,
 * Initlize sets the chapter, label, lock animation, mode text and effect render queue, and a click
 * passes the button to the page, which decides highlighting, starting or buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiGameStageItem : MonoBehaviour {
    UiGameStage mUiGameStage;
    public int chapter = 1;
    public int subStage = 1;

    Animator mAnim;
    public PAnimRoot mPAnim;
    public GameObject m_effect_selected;

    public UILabel m_lbStageMode;
    public UILabel lbStage;

    void Awake() {
        mUiGameStage = GetComponentInParent<UiGameStage>();
        // GetComponentInParent searches this object first, then its parents.
        mAnim = GetComponentInParent<Animator>();
    }

    public void OnPress(bool isPress) {

    }

    public void Selected(bool v) {
        if(v) {
            PlaySelectedAnimation();
        } else {
            StopSelectedAnimation();
        }
    }

    private void StopSelectedAnimation() {
        mAnim.SetTrigger("unselected");
        SelectedEffect(false);
    }

    void SelectedEffect(bool _b) {
        if(m_effect_selected != null) {
            m_effect_selected.SetActive(_b);
        }
    }

    public void OnClick() {
        mUiGameStage.Selected(this);
    }

    internal void Initlize(int _chapter) {
        this.chapter = _chapter;
        mPAnim.Initlize();
        UpdateStageNumber();
        Initlize_UpdateLock();
        Update_Language();

        if(m_effect_selected != null) {
            // Needs UiGameStagePack.ins set; the effect draws five queue steps above that pack's
            // panel.
            OBTADOR.UtilRenderer.ChangeRenderQ(m_effect_selected, UiGameStagePack.ins.m_panel.startingRenderQueue + 5, true);
        }
    }

    private void Update_Language() {
        if(m_lbStageMode != null) {
            m_lbStageMode.text = Msg.MODE_STAGE;
        }
    }

    void Initlize_UpdateLock() {
        // Tutorial-locked stages depend only on the tutorial step; other stages depend on the
        // chapter inventory.
        if(TutorialSystem.IsTutorialLockStage(chapter, subStage)) {
            int tutoStep = LocalPlayer.ins.localDisk.GetTutorialStep();
            bool openStage = TutorialSystem.IsOpenStage_ForTutorial(chapter, subStage, tutoStep);

            if(openStage) {
                mPAnim.Play("Initlize_UnLock");
                return;
            }
            mPAnim.Play("Initlize_Lock");
            return;
        }

        if(LocalPlayer.ins.inven_chapter.IsUnLock(chapter, subStage)) {
            mPAnim.Play("Initlize_UnLock");
        } else {
            mPAnim.Play("Initlize_Lock");
        }
    }

    private void UpdateStageNumber() {
        // Uses the page's chapter, so chapter 2 sub-stage 3 reads 2-3.
        lbStage.text = string.Format("{0}-{1}", mUiGameStage.chapter, subStage);
    }

    internal void UnLockStage() {
        mPAnim.Play("Unlock");
    }

    /// <summary>
    /// Fires the Animator's selected trigger and shows the optional effect; StopSelectedAnimation
    /// does the reverse.
    /// </summary>
    internal void PlaySelectedAnimation() {
        mAnim.SetTrigger("selected");
        SelectedEffect(true);
    }
}
