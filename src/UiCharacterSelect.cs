/*
 * Character select panel. The left and right buttons step through characters from the local
 * inventory; each change is saved with LocalPlayer.SetSelectedCharacter and swaps the face object
 * instantiated under characterHolder. Initlize selects the player's current character and should
 * run before the arrow buttons. In_BringIn and In_DissMiss animate the panel through UAnimRoot,
 * guarded by an FSM.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UiCharacterSelect : MonoBehaviour {

    #region 컴포넌트 - 
    public static UiCharacterSelect ins { get; private set; }
    public int selectedId
    {
        get
        {
            return mSelectedId;
        }
    }
    /// <summary>
    /// -1 means nothing is selected yet, so the first ChangeMoldel with any valid id proceeds.
    /// </summary>
    int mSelectedId = -1;
    public Transform body;
    public UILabel mLbNickName;
    public UIPanel panel;
    public GameObject characterHolder;
    GameObject m_uiface;
    #endregion

    #region 컴포넌트 - 애니메이션

    public UAnimRoot uanimRoot;

    #endregion

    FSM fsm = new FSM();

    #region 유니티 이벤트 - 

    private void Awake()
    {
        ins = this;
        body.gameObject.SetActive(true);
        uanimRoot.Initlize();
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
    #endregion




    #region 외부호출 - 




    public void UpdateNickName()
    {
        mLbNickName.text = LocalPlayer.ins.nickName;
    }

    public void BtnChangeRight()
    {
        int nextId = LocalPlayer.ins.inven_char.GetHasNextCharacter(mSelectedId);
        ChangeMoldel(nextId);
    }

    public void BtnChangeLeft()
    {
        int nextId = LocalPlayer.ins.inven_char.GetHasPreviousCharacter(mSelectedId);
        ChangeMoldel(nextId);
    }

    /// <summary>
    /// An id of -1 from the inventory lookup is ignored, and so is the already-selected id; with a
    /// single character, for example, the face is not rebuilt. DestroyImmediate removes the old
    /// face before the new one is instantiated.
    /// </summary>
    void ChangeMoldel(int _nextId)
    {
        if (_nextId == -1)
        {
            return;
        }
        if (_nextId == mSelectedId)
        {
            return;
        }

        mSelectedId = _nextId;

        LocalPlayer.ins.SetSelectedCharacter(_nextId);       

        if (m_uiface != null)
            DestroyImmediate(m_uiface);

        m_uiface = GameResources.Instantiate_Ui_Character_Face(_nextId, characterHolder.transform);        
    }

    /// <summary>
    /// Runs only from Null or DISS_MISS, so a second call while already shown does not restart the
    /// BringIn clip.
    /// </summary>
    internal void In_BringIn()
    {
        State lastState = fsm.currentState;
        if (lastState == State.Null || lastState == State.DISS_MISS)
        {
            gameObject.SetActive(true);
            fsm.ChangeState(State.BRING_IN, null);
            uanimRoot.Play("BringIn");

        }
    }
    public void In_DissMiss()
    {
        if (fsm.currentState != State.DISS_MISS)
        {
            fsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }
    IEnumerator Co_DissMiss()
    {
        uanimRoot.Play("DissMiss");
        yield return new WaitForSecondsRealtime(uanimRoot.GetLength("DissMiss"));
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the starting selection; the arrow buttons step from mSelectedId.
    /// </summary>
    internal void Initlize()
    {
        ChangeMoldel(LocalPlayer.ins.selectedCharacter);
    }


    #endregion
}
