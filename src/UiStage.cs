/*
 * Shows a stage intro screen with the selected character's face and a "Stage chapter-stage" label.
 * Awake measures the bring-in and dismiss animation objects with SimpleAnim and starts hidden.
 * In_BringIn runs only from WAIT or DISS_MISS, and In_DissMiss runs only from BRING_IN. Each
 * transition switches to one of the two animation objects and holds PUiSuperBlind on this object
 * for the measured time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiStage : MonoBehaviour
{
    public static UiStage ins
    {
        get;
        private set;
    }
    
    

    public Transform mBody;
    public GameObject mAnimBringIn;
    public GameObject mAnimDissMiss;

    /// <summary>
    /// Default of 1 s, replaced in Awake by the measured lengths.
    /// </summary>
    float mBringInTime = 1;
    float mDissMissTime = 1;

    FSM mFsm = new FSM();

    public UILabel m_lbStageInfo;
    public Transform m_faceHolder;
    public GameObject m_face;


    void Awake()
    {
        ins = this;

        mBody.gameObject.SetActive(true);

        // The dismiss object starts off so that only the bring-in animation can be active at
        // first.
        mAnimDissMiss.SetActive(false);

        mBringInTime = SimpleAnim.CalAnimationTime(mAnimBringIn);
        mDissMissTime = SimpleAnim.CalAnimationTime(mAnimDissMiss);

        //기본적으로 꺼짐
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
            ins = null;
    }

    public void In_BringIn()
    {
        // A repeated call while bringing in is ignored. A call during dismissal cuts the dismissal
        // short and brings the screen back.
        if (mFsm.currentState == State.WAIT || mFsm.currentState == State.DISS_MISS)
        {
            gameObject.SetActive(true);
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            StartCoroutine(Co_BringIn());
        }
    }

    IEnumerator Co_BringIn()
    {
        // The display is refreshed before the blind and the animation, so the clip shows the
        // current face and label.
        UpdateDisplay();

        PUiSuperBlind.ins.BringIn(gameObject);
        
        mAnimDissMiss.SetActive(false);
        mAnimBringIn.SetActive(true);

        yield return new WaitForSecondsRealtime(mBringInTime);

        PUiSuperBlind.ins.DissMiss(gameObject);
    }

    void UpdateDisplay()
    {
        Update_Face();
        Update_StageInfo();
    }

    private void Update_StageInfo()
    {
        // Chapter 2 and stage 5, for example, give "Stage 2-5".
        m_lbStageInfo.text = string.Format("Stage {0}-{1}", LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage);
    }

    private void Update_Face()
    {
        // The previous face is destroyed before a new one is created, so reopening never stacks
        // faces in the holder.
        if (m_face != null)
        {
            Destroy(m_face);
        }
        m_face = GameResources.Instantiate_Ui_Character_Face(LocalPlayer.ins.selectedCharacter, m_faceHolder);
    }

    public void In_DissMiss()
    {
        if (mFsm.currentState == State.BRING_IN)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss()
    {
        // Input stays blocked for the whole dismiss animation. The screen is deactivated only
        // after the blind is released.
        PUiSuperBlind.ins.BringIn(gameObject);
        
        mAnimBringIn.SetActive(false);
        mAnimDissMiss.SetActive(true);
        
        yield return new WaitForSecondsRealtime(mDissMissTime);

        PUiSuperBlind.ins.DissMiss(gameObject);
        
        gameObject.SetActive(false);
    }
}
