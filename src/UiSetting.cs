using UnityEngine;

/// <summary>
/// 놀이 중 소리 설정 창. Ready 가 PUiRoot 아래에 한 번 만든다 (여는 곳은 아직 없다).
/// </summary>
public class UiSetting : UiPopup5
{
    public static UiSetting ins { get; private set; }

    public static void Ready()
    {
        if (ins == null)
        {
            Instantiate(Resources.Load<GameObject>("Ui/UiSetting"), PUiRoot.Ins.transform);
        }
    }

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
}
