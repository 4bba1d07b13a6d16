/*
 * Coin counter for MiniGame1. In_BringIn shows it with the current catch count, and EffectGet sets
 * a new number and plays a two-stage bounce on the coin. In the first stage the coin moves up 50
 * units and scales to 1.2 over 0.1 s. When the move finishes, the second stage returns it to its
 * origin and scale 1 over another 0.1 s.
 */
using UnityEngine;
using DG.Tweening;

public class UiMiniGameCoinGet : MonoBehaviour
{
    public static UiMiniGameCoinGet ins { get; private set; }

    public Transform m_body;

    public UILabel m_lbCount;
    public Transform m_coin;

    private Tweener m_twnMove;
    private Tweener m_twnScale;

    private void Awake()
    {
        ins = this;
        m_body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void In_BringIn()
    {
        gameObject.SetActive(true);

        // The shown count comes from MiniGame1.ins, so that instance must exist before this is
        // called.
        SetCount(MiniGame1.ins.minigameScore.catchCount);
    }

    private void SetCount(int _n)
    {
        m_lbCount.text = _n.ToString();
    }

    public void In_DissMiss()
    {
        gameObject.SetActive(false);
    }

    internal void EffectGet(int _n)
    {
        SetCount(_n);
        PlayGetAnimation();
    }

    private void PlayGetAnimation()
    {
        PUtil.KillTween(ref m_twnMove);
        PUtil.KillTween(ref m_twnScale);

        // The coin is reset to rest before tweening, so a quick second pickup restarts the bounce
        // instead of continuing from mid-air.
        m_coin.localPosition = Vector3.zero;
        m_coin.localScale = Vector3.one;

        // SetRelative(false) makes (0,50,0) an absolute local target. Only the move tween chains
        // the second stage, and the scale tween runs for the same 0.1 s.
        m_twnMove = m_coin.DOLocalMove(new Vector3(0,50,0), 0.10f).SetRelative(false).OnComplete(PlayGetAnimation2);
        m_twnScale = m_coin.DOScale(new Vector3(1.2f, 1.2f, 1), 0.10f).SetRelative(false);
    }
    private void PlayGetAnimation2()
    {
        m_twnMove = m_coin.DOLocalMove(Vector3.zero, 0.10f).SetRelative(false);
        m_twnScale = m_coin.DOScale(Vector3.one, 0.10f).SetRelative(false);
    }
}
