// Stand-in for Unity's renderers and mesh holders (Renderer, SpriteRenderer, MeshRenderer, LineRenderer, MeshFilter, TextMesh): held values, nothing drawn.
namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material m_material;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material sharedMaterial { get; set; }

        // As in Unity, reading material makes this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_material == null && sharedMaterial != null) m_material = new Material(sharedMaterial);
                return m_material ?? sharedMaterial;
            }
            set { m_material = value; sharedMaterial = value; }
        }

    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }


    public sealed class MeshRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[0];

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get { return m_positions.Length; }
            set { System.Array.Resize(ref m_positions, value); }
        }


        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < m_positions.Length; i++) m_positions[i] = positions[i];
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        public Mesh mesh
        {
            // Returns the shared mesh itself and only creates a new one when none is set, whereas
            // Unity's mesh getter gives the filter its own copy of a shared mesh.
            get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Graphics
    {
        /// <summary>
        /// Empty body: nothing is copied, whereas Unity's Blit renders the source texture into
        /// dest.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public class GUI
    {
        /// <summary>
        /// Empty body: nothing is drawn, whereas Unity's GUI.Label draws the text during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text) { }
    }
}
