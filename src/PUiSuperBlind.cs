using UnityEngine;

/// <summary>
/// Blocks all input while any owner holds it. Each distinct owner counts once, so one DissMiss
/// from an owner releases it; the blind goes only when no owner is left.
/// </summary>
public class PUiSuperBlind : MonoBehaviour
{
    public static PUiSuperBlind ins { get; private set; }

    private GameLock mLock = new GameLock();

    /// <summary>
    /// Creates the instance once under PUiRoot. Call this before using ins.
    /// </summary>
    public static void Ready()
    {
        if (ins == null)
        {
            ins = Instantiate(Resources.Load<GameObject>("PUi/PUiSuperBlind"), PUiRoot.Ins.Transform).GetComponent<PUiSuperBlind>();
            ins.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// True while any owner holds the blind; input is refused meanwhile.
    /// </summary>
    public bool isBlock
    {
        get
        {
            return mLock.isLock;
        }
    }

    public void BringIn(GameObject _onwer)
    {
        mLock.Lock(_onwer);

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public void DissMiss(GameObject _onwer)
    {
        mLock.UnLock(_onwer);

        if (!mLock.isLock && gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
