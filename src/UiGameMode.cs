/*
 * Popup listing four game-mode buttons, one cloned from m_resItem under each root. Initlize builds
 * them once, On_BringInBefore refreshes them and picks Stage when nothing is chosen, and
 * SelectItem treats a click on an unselected item as a selection and a second click on the
 * selected one as opening that mode, which only Stage handles.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiGameMode : UiPopup5 {
    public static UiGameMode ins { get; private set; }

    Dictionary<eModeList, UiGameModeItem> m_dicItems = new Dictionary<eModeList, UiGameModeItem>();
    private bool m_initlized = false;

    public GameObject m_resItem;

    public Transform m_rootStage;
    public Transform m_rootUser;
    public Transform m_rootExtra1;
    public Transform m_rootExtra2;

    private eModeList m_lastSelected;

    protected override void On_Awake() {
        base.On_Awake();
        ins = this;
    }

    protected override void On_Destroy() {
        base.On_Destroy();
        if(ins == this) {
            ins = null;
        }
    }

    /// <summary>
    /// The flag makes later calls do nothing, so Add never meets a duplicate key.
    /// </summary>
    public void Initlize() {
        if(m_initlized == false) {
            m_initlized = true;
            m_dicItems.Add(eModeList.Stage, MakeItem(m_rootStage, eModeList.Stage));
            m_dicItems.Add(eModeList.User, MakeItem(m_rootUser, eModeList.User));
            m_dicItems.Add(eModeList.Extra1, MakeItem(m_rootExtra1, eModeList.Extra1));
            m_dicItems.Add(eModeList.Extra2, MakeItem(m_rootExtra2, eModeList.Extra2));

            // The template is hidden after cloning, so the clones take the active state it had
            // before.
            m_resItem.gameObject.SetActive(false);
        }
    }

    private UiGameModeItem MakeItem(Transform _root, eModeList _mode) {
        GameObject go = Instantiate(m_resItem, _root);
        go.transform.localPosition = Vector3.zero;
        // The component may sit on the clone itself or on any of its children.
        UiGameModeItem result = go.GetComponentInChildren<UiGameModeItem>();
        result.Initlize(_mode);
        return result;
    }

    protected override void On_BringInBefore() {
        base.On_BringInBefore();

        foreach(KeyValuePair<eModeList, UiGameModeItem> item in m_dicItems) {
            item.Value.UpdateDisplay();
        }

        if(m_lastSelected == eModeList.None) {
            SelectMode(eModeList.Stage);
        }

    }

    private void SelectMode(eModeList _selectedMode) {

        // Reselecting the current mode changes nothing; otherwise the old item is unhighlighted
        // before the new one is highlighted.
        if(_selectedMode == m_lastSelected) {
            return;
        }

        if(m_lastSelected != eModeList.None) {
            m_dicItems[m_lastSelected].Selected(false);
        }

        m_lastSelected = _selectedMode;
        m_dicItems[m_lastSelected].Selected(true);
    }

    internal void SelectItem(UiGameModeItem _item) {

        if(m_lastSelected == _item.mode) {

            MainScene_Menu_Change(_item.mode);
            return;
        }

        SelectMode(_item.mode);
    }

    /// <summary>
    /// Modes other than Stage fall through with no action.
    /// </summary>
    private void MainScene_Menu_Change(eModeList _mode) {
        switch(_mode) {
            case eModeList.Stage:
                MainScene.ins.In_Menu_Stage();
                break;
        }
    }
}
