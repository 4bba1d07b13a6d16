/*
 * Moves the mini-game player each frame while its state is PLAY. It moves right at a fixed speed,
 * a tap sets an upward velocity, gravity pulls it down, and a clamp keeps y between -limitY and
 * limitY. After each move it measures the distance to every coin under MiniGame_Coins and, for
 * each coin inside the scaled radius, sends OnTriggerEnter2D to its own object, where the
 * MiniGame_CoinCollector added in Awake receives it. In_Initlize must run before In_Play, and
 * In_Stop hides the object again.
 */
using UnityEngine;

/// <summary>
/// 미니게임의 플레이어 : 오른쪽으로 날아가고, 터치하면 위로 튀어 오르고 놓으면 떨어진다.
/// 코인에 닿으면 (물리 대신 거리로 확인) MiniGame_CoinCollector 에 OnTriggerEnter2D 를 보낸다.
/// </summary>
public class MiniGame_Player : MonoBehaviour
{
    public static MiniGame_Player ins { get; private set; }

    public float moveSpeed = 10f;
    public float jumpPower = 8f;
    public float gravity = 20f;
    public float limitY = 5f;
    public float catchRadius = 0.8f;
    public float bigScale = 2f;

    FSM mFsm = new FSM();
    Transform mTn;
    float mVelocityY;
    float mScale = 1f;

    void Awake()
    {
        ins = this;
        mTn = transform;
        if (GetComponent<MiniGame_CoinCollector>() == null)
        {
            gameObject.AddComponent<MiniGame_CoinCollector>();
        }
        // Stays hidden until In_Initlize turns it on.
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    internal void In_Initlize(bool _isBig)
    {
        gameObject.SetActive(true);
        mFsm.ChangeState(State.INITLIZE);

        // A big player also catches coins from farther away, because CatchCoins multiplies by
        // mScale: with the defaults the radius is 0.8 * 2 = 1.6.
        mScale = _isBig ? bigScale : 1f;
        mTn.localScale = new Vector3(mScale, mScale, 1f);
        mTn.localPosition = Vector3.zero;
        mVelocityY = 0;
    }

    internal void In_Play()
    {
        mFsm.ChangeState(State.PLAY);
    }

    internal void In_Stop()
    {
        mFsm.ChangeState(State.STOP);
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Sets the velocity instead of adding to it, so every tap gives the same jump however
            // fast the player was falling.
            mVelocityY = jumpPower;
        }
        mVelocityY -= gravity * Time.deltaTime;

        Vector3 pos = mTn.localPosition;
        pos.x += moveSpeed * Time.deltaTime;
        pos.y = Mathf.Clamp(pos.y + mVelocityY * Time.deltaTime, -limitY, limitY);
        // Zeroing at a bound keeps velocity from building up while the player sits against the
        // edge, so it moves away at once on the next tap or fall.
        if (pos.y <= -limitY || pos.y >= limitY)
        {
            mVelocityY = 0;
        }
        mTn.localPosition = pos;

        CatchCoins();
    }

    void CatchCoins()
    {
        var coins = MiniGame_Coins.ins;
        if (coins == null)
        {
            return;
        }

        float radius = catchRadius * mScale;
        var items = coins.GetComponentsInChildren<MiniGame_Coin>();
        for (int i = 0; i < items.Length; i++)
        {
            var coin = items[i];
            // The object that matches coins.resCoin is never caught.
            if (coin.gameObject == coins.resCoin)
            {
                continue;
            }

            // Compares squared world distances and needs no square root: with radius 1.6, a coin
            // 1.5 away gives 2.25 <= 2.56 and is caught.
            if ((coin.transform.position - mTn.position).sqrMagnitude <= radius * radius)
            {
                var collider = coin.GetComponent<Collider2D>();
                if (collider == null)
                {
                    // Adds a collider when the coin has none, so the message always carries one.
                    collider = coin.gameObject.AddComponent<CircleCollider2D>();
                }
                gameObject.SendMessage("OnTriggerEnter2D", collider);
            }
        }
    }
}
