// Stand-in for the engine (UnityEngine.Camera): an orthographic camera with the screen/viewport/world conversions.
using System.Linq;

namespace UnityEngine
{

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// The setter ignores its value, so aspect always follows Screen.width / Screen.height,
        /// unlike Unity, where assigning aspect overrides the ratio.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } set { } }

        public static Camera main
        {
            get
            {
                var go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(g => g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled);
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        // viewport (0..1) <-> camera local plane
        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 l = transform.InverseTransformPoint(world);
            float h = orthographicSize, w = h * aspect;
            return new Vector3((l.x + w) / (2f * w), (l.y + h) / (2f * h), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 vp)
        {
            float h = orthographicSize, w = h * aspect;
            return transform.TransformPoint(new Vector3(vp.x * 2f * w - w, vp.y * 2f * h - h, vp.z));
        }
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            return ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z));
        }
    }

}
