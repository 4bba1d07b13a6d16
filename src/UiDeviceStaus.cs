/*
 * Top status strip that shows the clock, the battery level and one network icon. In_BringIn shows
 * the strip, plays BringIn and starts Co_Update, which redraws once per real second. In_DissMiss
 * plays DissMiss, waits for its length and then deactivates the object. Deactivating the object
 * also ends the update loop.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 상단 기기 상태 표시 (시간, 배터리, 네트워크). 메인과 게임 씬에 놓인다.
/// In_BringIn 부터 In_DissMiss 까지 1초마다 갱신.
/// </summary>
public class UiDeviceStaus : MonoBehaviour
{
    public static UiDeviceStaus ins { get; private set; }

    public Transform body;
    public PAnimRoot animRoot;

    public UILabel lbTime;
    public UILabel lbBattery;
    public GameObject goWifi;
    public GameObject goMobile;
    public GameObject goNotReachable;

    FSM mFsm = new FSM();

    void Awake()
    {
        ins = this;
        body.gameObject.SetActive(true);
        animRoot.Initlize();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void In_BringIn()
    {
        // Because of this guard, a repeated call cannot start a second Co_Update loop.
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);
            animRoot.Play("BringIn");
            StartCoroutine(Co_Update());
        }
    }

    public void In_DissMiss()
    {
        // The strip can only start closing from BRING_IN, so a second call during the fade is
        // ignored, as is a call before any BringIn.
        if (mFsm.currentState == State.BRING_IN)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss()
    {
        animRoot.Play("DissMiss");
        // Real time is used so that the strip still hides while the game is paused.
        yield return new WaitForSecondsRealtime(animRoot.GetLength("DissMiss"));
        gameObject.SetActive(false);
    }

    IEnumerator Co_Update()
    {
        while (true)
        {
            UpdateDisplay();
            // 게임이 멈춰도 (timeScale 0) 시계는 간다
            yield return new WaitForSecondsRealtime(1.0f);
        }
    }

    void UpdateDisplay()
    {
        // The clock uses the 24-hour format, for example 21:05.
        lbTime.text = System.DateTime.Now.ToString("HH:mm");

        // batteryLevel is -1 when the device does not report it.
        float battery = SystemInfo.batteryLevel;
        if (battery < 0)
        {
            lbBattery.text = "-";
        }
        else
        {
            // For example, a level of 0.734 gives 73.4, which rounds to 73%.
            lbBattery.text = string.Format("{0}%", Mathf.RoundToInt(battery * 100));
        }

        NetworkReachability reach = Application.internetReachability;
        // NetworkReachability has exactly these three values, so exactly one icon is on after each
        // update.
        goWifi.SetActive(reach == NetworkReachability.ReachableViaLocalAreaNetwork);
        goMobile.SetActive(reach == NetworkReachability.ReachableViaCarrierDataNetwork);
        goNotReachable.SetActive(reach == NetworkReachability.NotReachable);
    }
}
