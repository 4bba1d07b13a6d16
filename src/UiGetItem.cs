/*
 * Reward popup created on demand. Ready loads and instantiates the prefab under PUiRoot only when
 * no instance exists; In_BringIn ignores calls while already shown, sets the text and icon, stores
 * the callback and shows the popup, and On_DissMissEnd runs that callback once the popup is gone.
 */
using UnityEngine;

public class UiGetItem : UiPopup5 {
	public static UiGetItem ins {
		get;private set;
	}

    public static void Ready() {
		if (ins == null) {
			Instantiate(Resources.Load<GameObject>("Ui/UiGetItem"), PUiRoot.Ins.transform);
        }
    }

    public UILabel lbText;
    public UISprite icon;

    protected override void On_Awake() {
        base.On_Awake();
		ins = this;
	}

	protected override void On_Destroy() {
		base.On_Destroy();

		if (ins == this) {
			ins = null;
		}
	}

    void UpdateDisplay(GetItemData _data, string _ment) {
        lbText.text = _ment;

        // Categories other than Gem and Gold leave the previous icon in place.
        switch(_data.itemCategory) {
            case eItemCategory.Gem:
                icon.spriteName = "Jem_base";
                icon.MakePixelPerfect();
                break;
            case eItemCategory.Gold:
                icon.spriteName = "Ui_Shop_Icon_Coins";
                icon.MakePixelPerfect();

                break;
        }
    }

    System.Action m_onDissMiss;
    public void In_BringIn(GetItemData _data, string _ment, System.Action _onDissMiss) {
        if(mFsm.currentState == State.BRING_IN) {
            return;
        }

        UpdateDisplay(_data, _ment);
        // Each showing replaces the callback stored by the previous one.
        m_onDissMiss = _onDissMiss;

        base.In_BringIn();
    }

    protected override void On_DissMissEnd() {
        base.On_DissMissEnd();

        if(m_onDissMiss != null) {
            m_onDissMiss();

        }
    }
}
