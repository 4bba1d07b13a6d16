/*
 * Plays an icicle sequence that starts the first domino of its owner's track. Play subscribes once
 * to the child AnimationTrigger and fires the "start" animation. When the animation later sends
 * "shoot", the icicle rotates toward the target, shrinks and regrows, and flies there with
 * VelocityMove. On arrival the ground-hit sound plays, the camera shakes and the sprite switches.
 * The first domino pack of the first pipe is then hit, and a hit sprite is placed beside its land.
 * Initlize must come before Play so the out effect exists when the shot fires.
 */
using UnityEngine;
using common;
using play;
using System;
using DG.Tweening;


public class DominoStarter_IceCastle : MonoBehaviour
{
    public Transform icicle;

    public PlayerType onwer;

    public AudioClip clipStart;
    public AudioClip clipHitGround;

    SimpleEffect outEffect;

    public Animator mAnim;

    /// <summary>
    /// Guards the AnimationTrigger subscription so repeated Play calls do not add the handler
    /// twice.
    /// </summary>
    bool mAddedEvent;

    public Transform spriteHitEffect;
    public Transform target;

    public VelocityMove mVelocityMove;

    

    public void Initlize(PlayerType onwer)
    {
        this.onwer = onwer;
        Initlize_OutEffect();
    }

    void Initlize_OutEffect()
    {
        outEffect = transform.GetComponentInChildren<SimpleEffect>();
        outEffect.Initlize();
    }

    public void Play()
    {
        AddEvent();

        PlayAnimation();
    }

    void PlayAnimation()
    {
        mAnim.SetTrigger("start");
    }

    void AddEvent()
    {
        if (!mAddedEvent)
        {
            mAddedEvent = true;

            GetComponentInChildren<AnimationTrigger>().onMessage += OnMessageFromAnimation;
        }
    }

    void RevEvent()
    {
        if (mAddedEvent)
        {
            mAddedEvent = false;

            AnimationTrigger trigger = GetComponentInChildren<AnimationTrigger>();


            // The child trigger may already be gone during teardown, so it is checked before
            // unsubscribing.
            if(trigger != null)
                trigger.onMessage -= OnMessageFromAnimation;
        }
    }

    void OnDestroy()
    {
        RevEvent();
    }

    void OnMessageFromAnimation(string message)
    {
        // Only "shoot" starts the shot; any other animation message is ignored.
        if(message.Equals("shoot"))
        {
            ShootIcicle(() =>
            {
                PSoundManager.ins.PlayOneShot(clipHitGround);
                PGameCam.Ins.ShakeCamera();
                ChangeSpriteForEnd();

                // Looked up when the icicle lands, so the pack is the one first in line at that
                // moment.
                DominoPack pack = PlayManager.GetInstance(onwer).pipeRoot.GetFirstDominoPackInFirstPipe();

                pack.HitManual();

                ShowSprite_GroundHit(pack);
            });
        }
    }

    private void ShowSprite_GroundHit(DominoPack pack)
    {
        var pos = pack.DominoLand.GetCenter();

        // Places the hit sprite 0.5 units from the land centre, on the side where the sprite
        // already sits: centre (0,0) and sprite at (0,2) give (0,0.5).
        Vector3 dir = (spriteHitEffect.position - pos).normalized;

        spriteHitEffect.position = pos + dir * 0.5f;
        spriteHitEffect.gameObject.SetActive(true);
    }

    void ShootIcicle(Action _onFinish)
    {


        Vector3 dir = (target.position - icicle.position).normalized;

        // Stops one unit short of the target along the flight line: icicle at (0,0) and target at
        // (4,3) give dir (0.8,0.6) and a stop point of (3.2,2.4).
        mVelocityMove.Move(target.position - dir * 1f, _onFinish);

        float angle = PUtil.Angle2D(dir);

        icicle.DORotate(new Vector3(0, 0, angle), 0.7f).SetEase(Ease.Linear);


        // After 0.2 s the icicle jumps to 0.4 scale and grows back to full size over 0.4 s, while
        // the 0.7 s rotation is still running.
        DOVirtual.DelayedCall(0.2f, ShootIcicle2);



        PlayOutEffect();

        PSoundManager.ins.PlayOneShot(clipStart);
    }

    void PlayOutEffect()
    {
        outEffect.PlayAndInActive(2f);
    }

    void ShootIcicle2()
    {
        IcicleScaleForFlyStart();
        ChangeSpriteForMove();

        icicle.DOScale(Vector3.one, 0.4f).SetEase(Ease.Linear);
    }

    void IcicleScaleForFlyStart()
    {
        icicle.localScale = new Vector3(0.4f , 0.4f, 0.4f);
    }


    public SpriteRenderer mySprite;
    public Sprite stMove;
    public Sprite stEnd;

    void ChangeSpriteForMove()
    {
        mySprite.sprite = stMove;
    }

    void ChangeSpriteForEnd()
    {
        mySprite.sprite = stEnd;
    }
}
