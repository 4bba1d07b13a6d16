/*
 * Shows a tutorial image popup built on UiPopup5. Ready loads the "Ui/UiTutorial" resource prefab
 * under the UI root the first time and stores it in ins. Each bring-in fills the four sprites from
 * the TutorialImage bundle, sets isVisible and writes the FLAG_TUTORIAL_WATCHED1 flag to local
 * disk. isVisible clears only when the dismiss finishes. BtnClose starts the base dismiss.
 */
using UnityEngine;

public class UiTutorial : UiPopup5
{
    public UI2DSprite m_ui2DSprite_1;
    public UI2DSprite m_ui2DSprite_2;
    public UI2DSprite m_ui2DSprite_3;
    public UI2DSprite m_ui2DSprite_4;

    public bool       isVisible;

    public static UiTutorial ins { get; private set; }


    public static void Ready()
    {
        // Only Ready assigns ins. Later calls reuse the existing instance until it is destroyed.
        if (ins == null)
        {
            GameObject prefab           = Resources.Load<GameObject>("Ui/UiTutorial");
            GameObject go               = GameObject.Instantiate(prefab, PUiRoot.Ins.transform);
            ins                         = go.GetComponent<UiTutorial>();
        }
    }

    protected override void On_Awake()
    {
        base.On_Awake();
        isVisible                       = false;
    }

    private void OnDestroy()
    {
        if (UiTutorial.ins == this)
        {
            UiTutorial.ins              = null;
        }
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        isVisible                       = true;
        // Sprites are fetched on every bring-in rather than once in Awake.
        FillTextureFromBundle();
        // The flag is written when the popup opens, so closing it at once still counts as watched.
        LocalPlayer.ins.localDisk.SetFlag(Const.FLAG_TUTORIAL_WATCHED);
    }

    private void FillTextureFromBundle()
    {
        m_ui2DSprite_1.sprite2D          = ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu1");
        m_ui2DSprite_2.sprite2D          = ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu2");
        m_ui2DSprite_3.sprite2D          = ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu3");
        m_ui2DSprite_4.sprite2D          = ResourceManager.GetStatic_Sprite(BundleType.TutorialImage, "tu4");
    }

    protected override void On_BringInEnd()
    {
        base.On_BringInEnd();
    }

    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();
        // isVisible stays true through the dismiss animation and turns false only at its end.
        isVisible                       = false;
    }

    public void BtnClose()
    {
        base.In_DissMiss();
    }
}
