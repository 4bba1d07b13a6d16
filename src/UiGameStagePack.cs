/*
 * Scrollable list of chapter pages built from one template. IntilizeStageItems clones ten pages
 * into the grid, destroys the template and initializes each page with chapters 1 to 10; In_BringIn
 * shows the list, listens for centering changes and scrolls to the saved chapter, and In_DissMiss
 * plays the exit animation before hiding it. MoveRight and MoveLeft center the neighbouring page
 * and save its chapter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiGameStagePack : MonoBehaviour {

	public static UiGameStagePack ins {
		get;private set;
	}

    //container의 transform
    public Transform body;
    public UAnimRoot uanimRoot;
    FSM mFsm = new FSM();

    public UICenterOnChild centerOnChild;
    public UIScrollBar m_scrollBar;
    public UIPanel m_panel;
    public UIDragScrollView m_scrollView;

    #region STAGE아이템생성
    public GameObject mResStageRoot;
    public UIGrid mGrid;
    List<GameObject> mAllItems;
    public int selectedChapter = 1;

    /// <summary>
    /// Activates body and initializes the animation while this object is still active, then hides
    /// the whole list until it is brought in.
    /// </summary>
    void Awake()
    {
		ins = this;
        body.gameObject.SetActive(true);
        uanimRoot.Initlize();
        this.gameObject.SetActive(false);
        
        this.selectedChapter = 1;
    }

	void OnDestroy(){
		if (ins == this) {
			ins = null;
		}
	}

    public void IntilizeStageItems()
    {
        // The template is destroyed and cleared below, so only the first call builds the pages.
        if (mResStageRoot != null)
        {
            this.gameObject.SetActive(true);
            mAllItems = new List<GameObject>();
            //생성
            int maxChapterCount = 10;
            for (int i = 0; i < maxChapterCount; i++)
            {
                UiGameStage uiSlot = Instantiate(mResStageRoot, mGrid.transform).GetComponent<UiGameStage>();
                mAllItems.Add(uiSlot.gameObject);
            }
            DestroyImmediate(mResStageRoot.gameObject);
            mResStageRoot = null;
            mGrid.Reposition();

            //초기화
            for (int i = 0; i < mAllItems.Count; i++)
            {
                // Page order in mAllItems gives the chapter: index 0 is chapter 1.
                int chapter = (i + 1);
                mAllItems[i].GetComponent<UiGameStage>().Initlize(chapter);
            }


            // The object was only active during setup and is hidden again here.
            this.gameObject.SetActive(false);
        }
    }
    #endregion

    internal UICenterOnChild GetCenterOnChild() {
        return centerOnChild;
    }

    internal void MoveRight() {
        if(IsLastChapter()) {
            return;
        }

        GameObject item = GetRightItem();
        centerOnChild.CenterOn(item.transform);

        UiGameStage uis = item.GetComponent<UiGameStage>();
        if(uis != null) {
            LocalPlayer.ins.localDisk.SetSelectedChapter(uis.chapter);
        }
    }

    /// <summary>
    /// Walks from the last page toward the centered one, keeping the page just visited; with ten
    /// pages and index 3 centered, it stops at index 3 and returns the page at index 4. With
    /// nothing centered it returns the page at index 0.
    /// </summary>
    private GameObject GetRightItem() {
        GameObject middle = centerOnChild.centeredObject;
        GameObject result = null;

        for(int i = mAllItems.Count - 1; i >= 0; i--) {
            if(result == null) {
                result = mAllItems[i];
            }
            if(mAllItems[i] == middle) {
                break;
            }
            result = mAllItems[i];
        }
        return result;
    }

    public bool IsLastChapter() {
        return centerOnChild.centeredObject == mAllItems[mAllItems.Count - 1];
    }
    public bool IsFirstChapter() {
        return centerOnChild.centeredObject == mAllItems[0];
    }

    internal void MoveLeft() {
        if(IsFirstChapter()) {
            return;
        }
        GameObject item = GetLeftItem();
        centerOnChild.CenterOn(item.transform);

        UiGameStage uis = item.GetComponent<UiGameStage>();
        if(uis != null) {
            LocalPlayer.ins.localDisk.SetSelectedChapter(uis.chapter);
        }
    }

    /// <summary>
    /// Mirrors GetRightItem from the front: with index 3 centered it returns index 2, and with
    /// index 0 centered it returns index 0 itself, which MoveLeft avoids through IsFirstChapter.
    /// </summary>
    private GameObject GetLeftItem() {
        GameObject middle = centerOnChild.centeredObject;
        GameObject result = null;
        for(int i = 0; i < mAllItems.Count; i++) {
            if(result == null) {
                result = mAllItems[i];
            }
            if(mAllItems[i] == middle) {
                break;
            }
            result = mAllItems[i];
        }
        return result;
    }

    internal void In_BringIn() {
        State currentState = mFsm.currentState;

        // Only acts from NONE or DISS_MISS, so repeated calls while shown do nothing.
        if(currentState == State.NONE || currentState == State.DISS_MISS) {
            this.gameObject.SetActive(true);
            mFsm.ChangeState(State.BRING_IN, null);

            uanimRoot.Play("BringIn");

            // The handler is removed in Co_DissMiss, keeping one subscription per showing.
            GetCenterOnChild().onCenter += On_Center_Changed;
            Start_Default_SelectedItem_Anim();

            this.MoveToLastPlayedChapter();
        }
    }

    public void In_DissMiss() {
        State currentState = mFsm.currentState;
        if(currentState == State.BRING_IN) {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss() {
        GetCenterOnChild().onCenter -= On_Center_Changed;
        uanimRoot.Play("DissMiss");
        // Waits in real time, so the wait does not depend on Time.timeScale, then hides the list.
        yield return new WaitForSecondsRealtime(uanimRoot.GetLength("DissMiss"));
        this.gameObject.SetActive(false);
    }

    void OnBackKey() {
        MainScene.ins.In_Menu_Mode();
    }

    /// <summary>
    /// Falls back to the first page when nothing is centered; the result is null when that page has
    /// no selected stage.
    /// </summary>
    public UiGameStageItem GetCurrentStage() {
        UiGameStage uistage = null;
        if(centerOnChild.centeredObject != null) {
            uistage = centerOnChild.centeredObject.GetComponent<UiGameStage>();
        } else {
            uistage = mAllItems[0].GetComponent<UiGameStage>();
        }
        return uistage.selectedItem;
    }

    /// <summary>
    /// Re-announces the newly centered page's selected stage, if it has one.
    /// </summary>
    void On_Center_Changed(GameObject _centeredObject) {
        if(_centeredObject != null) {
            UiGameStage ui = _centeredObject.GetComponent<UiGameStage>();
            if(ui.selectedItem != null) {
                GameEvent.Event_Ui_SelectedStage(ui.selectedItem.chapter, ui.selectedItem.subStage);
            }
        }
    }

    void Start_Default_SelectedItem_Anim() {
        StartCoroutine(CoRoutine_Default_SelectedItem_Anim());
    }

    void MoveToLastPlayedChapter() {
        StartCoroutine(MoveToLastPlayedChapter_Routine());
    }

    IEnumerator MoveToLastPlayedChapter_Routine() {
        // Waits a frame after activation before centering.
        yield return null;

        int chapter = LocalPlayer.ins.localDisk.GetSelectedChapter();
        UiGameStage uiStage = GetUiStageByChapter(chapter);

        // A strong spring makes the jump to the saved chapter near-immediate; the usual strength
        // of 8 returns a frame later.
        centerOnChild.springStrength = 200;
        centerOnChild.CenterOn(uiStage.transform);
        yield return null;
        centerOnChild.springStrength = 8;
    }

    private UiGameStage GetUiStageByChapter(int _chapter) {
        UiGameStage result = null;
        // If no page matches, the loop ends on the last page and that page is returned.
        for(int i = 0; i < mAllItems.Count; i++) {
            result = mAllItems[i].GetComponent<UiGameStage>();
            if(result.chapter == _chapter) {
                break;
            }
        }
        return result;
    }

    IEnumerator CoRoutine_Default_SelectedItem_Anim() {
        // Waits a frame before replaying each page's selected-item animation.
        yield return null;
        for(int i = 0; i < mAllItems.Count; i++) {

            UiGameStage uiStage = mAllItems[i].GetComponent<UiGameStage>();
            uiStage.Default_Item_Animation();

        }

    }
}
