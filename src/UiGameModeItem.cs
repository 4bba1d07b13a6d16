/*
 * One mode button whose artwork depends on mode: UpdateDisplay shows the matching normal and
 * selected art and enables clicks only for Stage and User, Selected swaps the normal and active
 * roots, and a click reports to UiGameMode.ins.
 */
using UnityEngine;

public class UiGameModeItem : MonoBehaviour {
    public eModeList mode;

    public GameObject m_normal_stage;
    public GameObject m_normal_user;
    public GameObject m_normal_update;

    public GameObject m_selected_stage;
    public GameObject m_selected_user;

    public GameObject m_normalRoot;
    public GameObject m_activeRoot;

    public void Initlize(eModeList _mode) {
        mode = _mode;
    }

    internal void UpdateDisplay() {
        ActiveEachItem();
        Disable_Item();
    }

    private void Disable_Item() {
        GetComponent<Collider2D>().enabled = mode != eModeList.Extra1 && mode != eModeList.Extra2;
    }

    private void ActiveEachItem() {
        m_normal_stage.SetActive(mode == eModeList.Stage);
        m_normal_user.SetActive(mode == eModeList.User);
        // Both Extra modes share the same art and stay unclickable.
        m_normal_update.SetActive(mode == eModeList.Extra1 || mode == eModeList.Extra2);

        m_selected_stage.SetActive(mode == eModeList.Stage);
        m_selected_user.SetActive(mode == eModeList.User);
    }

    internal void Selected(bool _b) {
        // Exactly one of the two roots is visible at a time.
        m_normalRoot.SetActive(!_b);
        m_activeRoot.SetActive(_b);
    }

    public void Btn_Click() {
        UiGameMode.ins.SelectItem(this);
    }
}
