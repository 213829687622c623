// Stand-in for Unity: an orthographic camera of size 5 on a 1920 x 1080 screen, and renderers that keep
// what the scripts set on them; nothing is drawn.
namespace UnityEngine {
    public class Camera : Behaviour {
        public float orthographicSize = 5f;

        public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }

        public Vector3 ViewportToWorldPoint(Vector3 position) {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x * 2f - 1f) * halfWidth, centre.y + (position.y * 2f - 1f) * orthographicSize, centre.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }

    public class Material {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component {
        public Material material { get; } = new Material();
    }

    public class SpriteRenderer : Renderer {
        public Color color = Color.white;
    }
}
