/*
 * A popup built on the UiPopup5 callbacks that shows one character's description, ability lines
 * and model. SetCharacterId must be called before the popup is brought in, because
 * On_BringInBefore reads m_selectedId to fill the labels from Chart_Character and load the model.
 * Dismissing hides the model holder. SetPosition centres the popup horizontally and moves it 300
 * units vertically relative to a screen point.
 */
using UnityEngine;

public class UiCharacterInfoSimple : UiPopup5
{
    public static UiCharacterInfoSimple ins { get; private set; }

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }
    protected override void On_Destroy()
    {
        base.On_Destroy();
        if (ins == this)
        {
            ins = null;
        }
    }


    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        Update_Info();
        Update_GameCharacter();
    }

    void Update_GameCharacter()
    {
        m_gameCharacterHolder.gameObject.SetActive(true);
        // Passes the panel's startingRenderQueue together with the selected id.
        m_gameCharacterHolder.ChangeMoldel(m_selectedId, m_panel.startingRenderQueue);
    }

    protected override void On_DissMissBefore()
    {
        base.On_DissMissBefore();
        m_gameCharacterHolder.gameObject.SetActive(false);
    }
    public UiGameCharacterHolder m_gameCharacterHolder;

    private void Update_Info()
    {
        // The dictionary indexer throws KeyNotFoundException when the id is absent from the chart.
        // An id that was never set stays 0.
        var characterData = Chart_Character.dicData[m_selectedId];
        m_lbDesc.text = Chart_Lng.Get(characterData.desc_id);
        m_lbPerfect.text = GameDesc.Character_Ability_Perfect(characterData);
        m_lbGood.text = GameDesc.Character_Ability_Good(characterData);
        m_lbBad.text = GameDesc.Character_Ability_Bad(characterData);
        m_lbMiss.text = GameDesc.Character_Ability_Miss(characterData);
        m_lbDash.text = GameDesc.Character_Ability_Dash(characterData);
        m_lbDashScore.text = GameDesc.Character_Ability_Dash_Score(characterData);
        m_lbMaxcomboBonus.text = GameDesc.Character_Ability_MaxComboBonus(characterData);
    }
    public UILabel m_lbDesc;
    public UILabel m_lbPerfect;
    public UILabel m_lbGood;
    public UILabel m_lbBad;
    public UILabel m_lbMiss;
    public UILabel m_lbDash;
    public UILabel m_lbDashScore;
    public UILabel m_lbMaxcomboBonus;

    public void SetCharacterId(int _id)
    {
        m_selectedId = _id;
    }
    int m_selectedId;

    

    /// <summary>
    /// Converts the screen point to a UI position, zeroes local z, and forces x to 0. The y moves
    /// +300 when GameUtil.IsScreenUpper is true for the point and -300 otherwise; for example,
    /// local y 120 becomes 420 or -180.
    /// </summary>
    internal void SetPosition(Vector2 _screenPos)
    {
        transform.position = PUiCam.ins.ScreenToUi(_screenPos);
        transform.localPosition = GameUtil.ZpositionZero(transform.localPosition);
        var localPos = transform.localPosition;

        localPos.x = 0;
        if (GameUtil.IsScreenUpper(_screenPos))
        {
            localPos.y += 300;
        }
        else
        {
            localPos.y -= 300;
        }

        transform.localPosition = localPos;
    }
}
