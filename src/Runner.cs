/*
 * Controls the single running character. It keeps a PFSM for its states and a scene-wide Ins
 * reference. On first initialization it attaches a Runner_Dash, finds or adds its effects, and
 * spawns the character body. States move between idle, hidden, dash and following, with the dash
 * and follow helpers also changing this FSM. Position and rotation are set directly or eased
 * through SetTRS.
 */
using UnityEngine;
using pstate;
using play;
using data;
using common;

/*
 * 달리는다람이
 * */
public class Runner : MonoBehaviour
{
    Transform tn;

    [HideInInspector]
    public PFSM fsm;
    Runner_LandInteraction mLandInteration;

    public Runner_Dash runnerDash;
    [HideInInspector]
    public EffectShadow shadowEffect;
    [HideInInspector]
    public BodyEffect bodyEffect;


    public PAnimator anim;
    public Transform body;

    void Awake()
    {
        tn = transform;

        // The latest Runner to wake becomes Ins; OnDestroy clears it only if it still points here.
        Ins = this;

        if (fsm == null)
        {
            //fsm 생성
            fsm = PFSM.Get(gameObject);
        }
    }

    void OnDestroy()
    {
        if (Ins == this)
            Ins = null;
    }

    public static Runner Ins { get; private set; }

    public void SetPosition(Vector3 _pos)
    {
        tn.position = _pos;
    }

    public void SetRotation(Quaternion _q)
    {
        tn.rotation = _q;
    }

    /// <summary>
    /// Tight snaps position and turns at 10×deltaTime; loose eases both at 3×deltaTime. At
    /// deltaTime 0.02 that is a rotation step of 0.2 versus 0.06 of the remaining gap.
    /// </summary>
    public static void SetTRS(Transform tn, Vector3 pos, Quaternion q, bool tight)
    {
        if (tight)
        {
            tn.position = pos;
            tn.rotation = Quaternion.Lerp(tn.rotation, q, 10 * Time.deltaTime);
        }
        else
        {
            tn.position = Vector3.Lerp(tn.position, pos, 3f * Time.deltaTime);
            tn.rotation = Quaternion.Lerp(tn.rotation, q, 3 * Time.deltaTime);
        }
    }

    void AttachComponent()
    {
        runnerDash = Runner_Dash.Get(gameObject);
        runnerDash.Initlize(this);
    }

    void FindEffect()
    {
        if (shadowEffect == null)
        {
            shadowEffect = transform.GetComponentInChildren<EffectShadow>();
        }

        if(bodyEffect == null)
        {
            bodyEffect = gameObject.AddComponent<BodyEffect>();
        }
    }
    public PlayerType onwer { get; private set; }
    public void In_Initlize(PlayerType onwer, int _id)
    {
        // A second call while already in INITLIZE is ignored.
        if (fsm.currentState == State.INITLIZE)
            return;

        fsm.ChangeState(State.INITLIZE);

        this.onwer = onwer;

        // preState NONE marks the first initialization, so the components and body are created
        // once and reused after later state cycles.
        if (fsm.preState == State.NONE)
        {
            // Runner_Dash.Initlize reads playerInfo.playCharacterId, so playerInfo must be set
            // before the first In_Initlize.
            AttachComponent();

            FindEffect();
        }
        // Runs on every initialization, unlike the one-time setup around it.
        bodyEffect.In_Initlize(this);
        if (fsm.preState == State.NONE)
        {
            AttachBody(_id);
        }
    }

    public GamePlayerInfo playerInfo { get; set; }

    void AttachBody(int _id)
    {
        GameObject go = GameResources.InstantiateCharacter(_id, transform);
        this.body = go.transform;

        // Body is pushed to z -1 and scaled to 0.7 relative to the runner.
        Vector3 pos = go.transform.localPosition;
        pos.z = -1f;
        go.transform.localPosition = pos;

        go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        Animator animator = go.GetComponentInChildren<Animator>();

        // anim exists only after AttachBody, so dash motions need a prior In_Initlize.
        anim = animator.gameObject.AddComponent<PAnimator>();
    }
    public void In_Idle()
    {
        if (fsm.currentState == State.RUNNER_IDLE)
            return;

        fsm.ChangeState(State.RUNNER_IDLE);
    }
    public void In_Dash()
    {
    }

    public void In_Hide()
    {
        if (fsm.currentState == State.RUNNER_HIDE)
            return;

        // Only the body is hidden; the runner transform and its components stay active.
        fsm.ChangeState(State.RUNNER_HIDE);

        body.gameObject.SetActive(false);
    }
    public Vector3 Position
    {
        get
        {
            return tn.position;
        }
    }

    public bool IsDash
    {
        get
        {
            return fsm.currentState == State.RUNNER_DASH;
        }
    }

    /// <summary>
    /// True in both the dash and the follow-hit-point states.
    /// </summary>
    public bool isRunning
    {
        get
        {
            if (fsm.currentState == State.RUNNER_DASH)
                return true;
            if (fsm.currentState == State.RUNNER_FOLLOW_HIT_POINT)
                return true;
            return false;
        }
    }
}
