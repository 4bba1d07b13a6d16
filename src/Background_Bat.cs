/*
 * Flies a bat body across the background at intervals. It waits 3 to 10 seconds with the body
 * hidden, then starts at x = camera sizeX + 2 and a random height. It picks a random scale and
 * speed, moves to the negated x, and waits again. The FSM guards stop either phase from restarting
 * while it is already current, and OnDisable forces the FSM out.
 */
using UnityEngine;
using System.Collections;

public class Background_Bat : MonoBehaviour {
    FSM mFsm = new FSM();
    Transform myTn;
    float mMoveSpeed = 1f;
    public GameObject body;    
    Vector3 mStartLocalPos;
    Vector3 mEndLocalPos;

    void Awake()
    {
        myTn = transform;
    }
    void OnEnable()
    {
        In_Waiiting();
    }
    void OnDisable()
    {
        mFsm.ForceOut();
    }
    void In_Play()
    {
        if(mFsm.currentState!=State.PLAY)
        {
            mFsm.ChangeState(State.PLAY, StopAllCoroutines);
            StartCoroutine(Co_Play());
        }
    }
    void In_Waiiting()
    {
        if (mFsm.currentState != State.WAITING)
        {
            mFsm.ChangeState(State.WAITING, StopAllCoroutines);
            StartCoroutine(Co_Waiting());
        }
    }
    IEnumerator Co_Waiting()
    {
        HideBody();
        yield return new WaitForSeconds(Random.Range(3f, 10f));
        In_Play();
    }
    void HideBody()
    {
        body.SetActive(false);
    }
    IEnumerator Co_Play()
    {
        ShowBody();
        SetMoveLine();
        SetScaleRandom();
        SetSpeedRandom();
        while(true)
        {
            // The step is speed times frame time, for example 7 units/s at 0.02 s gives 0.14 units
            // per frame.
            myTn.localPosition = Vector3.MoveTowards(myTn.localPosition, mEndLocalPos, Time.deltaTime * mMoveSpeed);
            // MoveTowards returns exactly the target once it is within one step, so this exact
            // comparison is reached and ends the loop.
            if(myTn.localPosition == mEndLocalPos)
            {
                break;
            }
            yield return null;
        }
        In_Waiiting();
    }
    void ShowBody()
    {
        body.SetActive(true);
    }
    void SetSpeedRandom()
    {
        mMoveSpeed = Random.Range(5f, 10f);
    }
    void SetScaleRandom()
    {
        float _scale = Random.Range(0.3f, 0.5f);
        myTn.localScale = new Vector3(_scale, _scale, 1);
    }
    void SetMoveLine()
    {
        // The end point is the mirror of the start. For example, sizeX 10 gives start x 12 and end
        // x -12, at the same random height between 2 and 15.
        float startX = PGameCam.Ins.cameraScissor.sizeX;
        startX += 2f;
        mStartLocalPos = new Vector3(startX, Random.Range(2f, 15f), 0);        
        mEndLocalPos = mStartLocalPos;
        mEndLocalPos.x *= -1;
        myTn.localPosition = mStartLocalPos;
    }
}
