// Stand-in for the Unity engine, written from the game's calls: renderers, sprites and the
// orthographic camera. Nothing is drawn; the state is kept for the game and the host to read.
namespace UnityEngine
{
    /// <summary>A blank placeholder for art.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled { get; set; } = true;
        public Material material { get => own ??= new Material(); set => own = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>
        /// This returns the first enabled camera found on an active scene object, whatever its tag.
        /// Unity's Camera.main returns only a camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.InScene && go.activeInHierarchy) return cam;
                }
                return null;
            }
        }

        float UnitsPerPixel => orthographicSize * 2 / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (screen.x - Screen.width / 2f) * UnitsPerPixel, at.y + (screen.y - Screen.height / 2f) * UnitsPerPixel, at.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 at = transform.position;
            return new Vector3((world.x - at.x) / UnitsPerPixel + Screen.width / 2f, (world.y - at.y) / UnitsPerPixel + Screen.height / 2f, world.z - at.z);
        }
    }
}
