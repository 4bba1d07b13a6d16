/*
 * Shows a header for the main scene's menus. In_BringIn records the menu state it was opened for,
 * shows forStage for stage select and forBack otherwise, sets the title from Msg, and plays
 * BringIn. BtnBack uses the recorded state to navigate: from stage select to the mode menu, from
 * any other menu to MainScene.In_Menu_ModeOrStage. In_DissMiss plays DissMiss and deactivates the
 * object when the clip ends. The FSM ignores a repeat of the current transition.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UiCategoryGuide : MonoBehaviour
{

    public static UiCategoryGuide ins { get; private set; }


    FSM mFsm = new FSM();

    public Transform body;
    public UAnimRoot uanimRoot;

    public void Awake()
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
    /// <summary>
    /// Read by BtnBack. It holds the default enum value until In_BringIn first sets it.
    /// </summary>
    State mLastMenuState;

    /// <summary>
    /// While already in BRING_IN, a call for a different menu is ignored entirely, so the title and
    /// mLastMenuState keep the earlier menu.
    /// </summary>
    internal void In_BringIn(State _state)
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, null);
            gameObject.SetActive(true);
            mLastMenuState = _state;
            UpdateInfo(_state);
            uanimRoot.Play("BringIn");
        }
    }


    /// <summary>
    /// Dogam, Notice and any unlisted state set no title, so the label keeps its previous text.
    /// Update_ForObject still runs for them and shows forBack.
    /// </summary>
    void UpdateInfo(State _state)
    {
        Update_ForObject(_state);
        switch (_state)
        {
            case State.MainScene_StageSelect:
                {
                    UpdateInfo_Stage();
                    break;
                }

            case State.MainScene_Option:
                {
                    UpdateInfo_Option();
                    break;
                }

            case State.MainScene_Shop:
                {
                    UpdateInfo_Shop();
                    break;
                }
            case State.MainScene_Ranking:
                {
                    UpdateInfo_Rank();
                    break;
                }
            case State.MainScene_Gacha:
                {
                    UpdateInfo_Gacha();
                    break;
                }
            case State.MainScene_ModeSelect:
                {
                    UpdateInfo_Mode();
                    break;
                }
            case State.MainScene_Dogam:
            case State.MainScene_Notice:
                {
                    break;
                }
        }
    }
    public GameObject forStage;
    public GameObject forBack;

    void Update_ForObject(State _state)
    {
        if (_state == State.MainScene_StageSelect)
        {
            forStage.SetActive(true);
            forBack.SetActive(false);
        }
        else
        {
            forStage.SetActive(false);
            forBack.SetActive(true);
        }
    }
    public UILabel lbTitle;

    void UpdateInfo_Stage()
    {
        lbTitle.text = Msg.Category_MainSceneStageSelect;
    }

    void UpdateInfo_Mode()
    {
        lbTitle.text = Msg.Category_MainScene_Mode;
    }
    void UpdateInfo_Option()
    {
        lbTitle.text = Msg.Category_MainSceneOption;
    }

    void UpdateInfo_Shop()
    {
        lbTitle.text = Msg.Category_MainSceneShop;
    }

    void UpdateInfo_Rank()
    {
        lbTitle.text = Msg.Category_MainSceneRank;
    }

    void UpdateInfo_Gacha()
    {
        lbTitle.text = Msg.Category_MainSceneGacha;
    }

    /// <summary>
    /// The deactivation happens in the coroutine only after the clip's length has passed.
    /// </summary>
    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMIss());
        }
    }
    public void BtnBack()
    {
        if (mLastMenuState == State.MainScene_StageSelect)
        {
            MainScene.ins.In_Menu_Mode();
        }
        else
        {
            MainScene.ins.In_Menu_ModeOrStage();
        }
    }
    /// <summary>
    /// Real-time wait, so the clip length is honoured while Time.timeScale is 0.
    /// </summary>
    IEnumerator Co_DissMIss()
    {
        uanimRoot.Play("DissMiss");
        yield return new WaitForSecondsRealtime(uanimRoot.GetLength("DissMiss"));
        gameObject.SetActive(false);
    }
}
