/*
 * Displays the combo count. ShowCombo writes the number and fires the Animator trigger "show" when
 * the object was hidden or "change" when it was already visible; Hide just deactivates it.
 * ScreenOut parks the object at x = 10000 and ScreenIn restores the saved position. Awake
 * activates the body and then hides the root until the first combo.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UiCombo : MonoBehaviour
{

    public static UiCombo Ins { get; private set; }

    public Transform mTnBody;
    public Animator mAnim;
    public UILabel mLbCombo;

    public SimpleAnimRoot simpleAnimRoot;

    private bool mIsShow;
    private Vector3 m_backupPosition;

    #region 유니티 이벤트

    private void Awake()
    {
        Ins = this;
        mTnBody.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }
    #endregion



    public void ShowCombo(int combo)
    {
        mLbCombo.text = combo.ToString();
        
        // Checked before activating, so the first number after Hide or Awake gets "show" and later
        // ones get "change".
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
            mAnim.SetTrigger("show");       
        }
        else
        {
            mAnim.SetTrigger("change");
        }
    }


    public void Hide()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ScreenIn without an earlier ScreenOut moves the object to the zero vector.
    /// </summary>
    internal void ScreenOut()
    {
        m_backupPosition = transform.position;
        transform.position = new Vector3(10000, 0, 0);
    }

    public void ScreenIn()
    {
        transform.position = m_backupPosition;
    }
}
