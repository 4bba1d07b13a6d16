// Stand-in for Unity's Post-Processing Stack v1 (UnityEngine.PostProcessing) as CameraImageEffect uses it:
// the behaviour and its profile's depth-of-field and vignette settings are plain state; nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile = ScriptableObject.CreateInstance<PostProcessingProfile>();
    }

    public class PostProcessingProfile : ScriptableObject
    {
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
        public VignetteModel vignette = new VignetteModel();
    }

    public abstract class PostProcessingModel
    {
        public bool enabled;
    }

    public class DepthOfFieldModel : PostProcessingModel
    {
        public struct Settings
        {
            public float focusDistance;
            public float aperture;
            public float focalLength;
        }

        public Settings settings = new Settings { focusDistance = 10f, aperture = 5.6f, focalLength = 50f };
    }

    public class VignetteModel : PostProcessingModel
    {
        public struct Settings
        {
            public Color color;
            public float intensity;
            public float smoothness;
        }

        public Settings settings = new Settings { color = Color.black, intensity = 0.45f, smoothness = 0.2f };
    }
}
