/*
 * Shows the player's life as a gauge fill and flashes the gauge whenever the value goes up.
 * Initlize stores the info object and draws once. After that, callers invoke ChangedLife each time
 * the info's life changes. The last drawn fill is remembered so that only increases start the
 * colour tween. Showing and hiding go through an FSM: show is accepted only from NONE or
 * DISS_MISS, and hide only from BRING_IN. Each transition calls the blind's BringIn and then, one
 * frame later, its DissMiss on this object.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class UiLife : MonoBehaviour
{
    public static UiLife Ins { get; private set; }
    
    public UISprite m_gauge;
    public GamePlayerInfo mPlayerInfo;
    private float m_lastGauge;
    private Tweener m_gaugeTween;
    
    public Transform mBody;

    private FSM mFsm = new FSM();

    void Awake()
    {
        // The body child is switched on but the root is switched off, so the panel starts hidden
        // until In_BringIn while its contents are already active.
        Ins = this;
        mBody.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void Initlize(GamePlayerInfo info)
    {
        mPlayerInfo = info;
        ChangedLife();
    }

    //인포에 정보가 변경되었다는 것만 알려주자
    public void ChangedLife()
    {
        m_gauge.fillAmount = mPlayerInfo.lifePersent;

        // m_lastGauge starts at 0, so the first draw from Initlize animates whenever life is above
        // zero. For example, going from 0.5 to 0.75 plays the flash, while going from 0.5 to 0.25
        // only sets the fill.
        if (m_gauge.fillAmount > m_lastGauge)
            PlayGaugeAnimation();

        m_lastGauge = m_gauge.fillAmount;
    }

    private void PlayGaugeAnimation()
    {
        // The previous tween is killed first so two tweens never write the colour at the same
        // time.
        PUtil.KillTween(ref m_gaugeTween);

        m_gauge.color = Color.white;
        // Over 0.1 s the callback receives values from 0 to 1 and lerps the tint from white to
        // black, so the gauge ends tinted black.
        m_gaugeTween = DOVirtual.Float(0, 1, 0.1f, OnChangedColor1).SetEase(Ease.Linear);
    }
    private void OnChangedColor1(float _v)
    {
        m_gauge.color = Color.Lerp(Color.white, Color.black, _v);
    }

    //======================
    //입장 퇴장 애니메이션
    //======================
    public void In_BringIn()
    {
        if (mFsm.currentState == State.NONE || mFsm.currentState == State.DISS_MISS)
        {
            gameObject.SetActive(true);
            // The state change is handed StopAllCoroutines, and the bring-in coroutine is started
            // only after it.
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            StartCoroutine(Co_BringIn());
        }
    }
    
    private IEnumerator Co_BringIn()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        yield return null;
        PUiSuperBlind.ins.DissMiss(gameObject);
    }
    public void In_DissMiss()
    {
        if (mFsm.currentState == State.BRING_IN)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }
    private IEnumerator Co_DissMiss()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        yield return null;
        PUiSuperBlind.ins.DissMiss(gameObject);
        // The object is deactivated only after the blind has been released.
        gameObject.SetActive(false);
    }
}
