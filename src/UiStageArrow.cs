/*
 * Shows left and right arrows for paging chapters in UiGameStagePack. In_BringIn activates the
 * arrows, plays BringIn, subscribes to the pack's center event and sets arrow visibility at once.
 * In_DissMiss unsubscribes, plays DissMiss and hides the object after the clip. The arrow buttons
 * move the pack and refresh the arrows, which also refresh each time the pack centers a new child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiStageArrow : MonoBehaviour
{
    /// <summary>
    /// Keeps the center-event subscription single: AddEvent subscribes only once and RevEvent
    /// unsubscribes only once.
    /// </summary>
    bool mAddedEvent;

    public static UiStageArrow ins
    {
        get;
        private set;
    }

    FSM mFsm = new FSM();


    public Transform body;
    public UAnimRoot animRoot;
    public XAnimRoot xanimRoot;

    void Awake()
    {
        ins = this;

        body.gameObject.SetActive(true);

        // Both animation roots are initialised while the object is still active, before it is
        // hidden.
        animRoot.Initlize();
        xanimRoot.Initlize();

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
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, null);
            gameObject.SetActive(true);
            animRoot.Play("BringIn");
            AddEvent();
            // Passes true so that a hidden arrow snaps away on opening instead of animating out.
            UpdateArrow(true);
        }
    }

    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss()
    {
        animRoot.Play("DissMiss");
        // Unsubscribes as the closing starts, so centering during the DissMiss clip no longer
        // changes the arrows.
        RevEvent();
        yield return new WaitForSecondsRealtime(animRoot.GetLength("DissMiss"));
        gameObject.SetActive(false);
    }

    private void AddEvent()
    {
        if (!mAddedEvent)
        {
            mAddedEvent = true;
            UiGameStagePack.ins.GetCenterOnChild().onCenter += this.OnCenterChanged;
        }
    }

    private void RevEvent()
    {
        if (mAddedEvent)
        {
            mAddedEvent = false;
            UiGameStagePack.ins.GetCenterOnChild().onCenter -= this.OnCenterChanged;
        }
    }

    void OnCenterChanged(GameObject centeredObject)
    {
        UpdateArrow();
    }

    public void BtnLeft()
    {
        // Arrows are refreshed right after the move. The center event can refresh them again once
        // the pack settles.
        UiGameStagePack.ins.MoveLeft();
        UpdateArrow();
    }

    void UpdateArrow(bool _hideNow = false)
    {
        // A middle chapter shows both arrows. On the first chapter the left arrow hides and the
        // right one shows, and on the last chapter the reverse happens. _hideNow selects the _Now
        // clips so the hide takes effect without the usual transition.
        if (!UiGameStagePack.ins.IsLastChapter() && !UiGameStagePack.ins.IsFirstChapter())
        {
            xanimRoot.Play("Right_Show");
            xanimRoot.Play("Left_Show");
        }
        else
        {
            if (UiGameStagePack.ins.IsFirstChapter())
            {
                if (_hideNow)
                {
                    xanimRoot.Play("Left_Hide_Now");
                }
                else
                {
                    xanimRoot.Play("Left_Hide");
                }
                xanimRoot.Play("Right_Show");
            }
            else if (UiGameStagePack.ins.IsLastChapter())
            {
                if (_hideNow)
                {
                    xanimRoot.Play("Right_Hide_Now");
                }
                else
                {
                    xanimRoot.Play("Right_Hide");
                }
                xanimRoot.Play("Left_Show");
            }
        }
    }

    public void BtnRight()
    {
        UiGameStagePack.ins.MoveRight();
        UpdateArrow();
    }
}
