/*
 * Softens the camera view on demand using the post-processing stack. Awake registers the
 * singleton, takes the behaviour from the same object if none was assigned, and turns it off.
 * In_Blind then enables it and tweens depth-of-field focal length and vignette intensity from zero
 * to full over one second, independent of time scale.
 */
using UnityEngine;
using DG.Tweening;

public class CameraImageEffect : MonoBehaviour {
    public UnityEngine.PostProcessing.PostProcessingBehaviour postProcessing;

    public static CameraImageEffect ins { get; private set; }

    Tween mTwn;
	void Awake() {
        ins = this;

        FindPostProcessing();

        postProcessing.enabled = false;
    }

    void OnDestroy()
    {
        if (ins == this) ins = null;
    }


    internal void In_Blind() {

        // Any running blend is killed first, so calling In_Blind again restarts from zero.
        PUtil.KillTween(ref mTwn);

        ChangeFocalLength(0);

        postProcessing.enabled = true;

        //focalLength 0 -> 100

        mTwn = DOVirtual.Float(0, 1, 1, ChangeFocalLength)
            .SetUpdate(true)
            .SetEase(Ease.Linear);
    }

    void ChangeFocalLength(float _v) {
        // Each settings block is read, changed and assigned back so the profile receives the new
        // values. For example, _v = 0.5 gives focal length 50 and vignette 0.165.
        var dofModelSettings = postProcessing.profile.depthOfField.settings;
        dofModelSettings.focalLength = Mathf.Lerp(0, 100, _v);
        postProcessing.profile.depthOfField.settings = dofModelSettings;

        var vignetteSettings = postProcessing.profile.vignette.settings;
        vignetteSettings.intensity = Mathf.Lerp(0f, 0.33f, _v);
        postProcessing.profile.vignette.settings = vignetteSettings;

    }

    void FindPostProcessing() {
        if(postProcessing==null) {
            postProcessing = GetComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
        }
    }
}
