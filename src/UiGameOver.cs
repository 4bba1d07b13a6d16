/*
 * Game-over popup that registers itself as the shared instance and, on Awake, draws m_gameOver
 * five render-queue steps above the panel's starting queue so it shows over the panel.
 */
using UnityEngine;

public class UiGameOver : UiPopup5 {
    public static UiGameOver ins { get; private set; }

    public GameObject m_gameOver;

    protected override void On_Awake() {
        base.On_Awake();
        ins = this;
        ChangeLayer();
    }

    protected override void On_Destroy() {
        base.On_Destroy();
        if(ins == this) {
            ins = null;
        }
    }

    private void ChangeLayer() {
        OBTADOR.UtilRenderer.ChangeRenderQ(m_gameOver, m_panel.startingRenderQueue + 5, true);
    }
}
