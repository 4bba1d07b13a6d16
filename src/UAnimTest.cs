/*
 * Inspector trigger for UAnimRoot: ticking a box runs Initlize or Play(animName) once, since
 * Update clears each flag right after acting on it.
 */
using UnityEngine;

public class UAnimTest : MonoBehaviour
{
    public bool initlize;
    public bool playAnim;
    public UAnimRoot animRoot;
    public string animName;

    void Update()
    {
        // Checked before playAnim, so ticking both boxes in one frame initializes before playing.
        if (initlize)
        {
            initlize = false;
            animRoot.Initlize();
        }

        if (playAnim)
        {
            playAnim = false;
            animRoot.Play(animName);
        }
    }
}
