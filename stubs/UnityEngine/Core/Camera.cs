// Stand-in for Unity's UnityEngine.Camera: held settings and the point conversions of an orthographic camera (nothing is drawn).
namespace UnityEngine
{
    public sealed partial class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Object o in PlayerLoop.FindLive(typeof(Camera), false))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Starts orthographic here, while a new Unity camera starts in perspective; the point
        /// conversions below use the orthographic view whatever this is set to.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }
        public bool useOcclusionCulling { get; set; }
        public RenderTexture targetTexture { get; set; }

        float? m_aspect;
        public float aspect
        {
            get { return m_aspect ?? (pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight); }
            set { m_aspect = value; }
        }

        internal int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        internal int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }


        // Viewport (0..1) <-> world, for the orthographic view centred on the camera.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = orthographicSize, w = h * aspect;
            Vector3 local = new Vector3((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(w == 0f ? 0f : local.x / (2f * w) + 0.5f, h == 0f ? 0f : local.y / (2f * h) + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(pixelWidth == 0 ? 0f : s.x / pixelWidth, pixelHeight == 0 ? 0f : s.y / pixelHeight, s.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

    }

}
