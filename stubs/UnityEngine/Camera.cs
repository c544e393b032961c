// Stand-in for Unity's UnityEngine.Camera (the engine is not available here): an orthographic
// camera looking along +z; conversions are computed from its position, orthographicSize and the
// screen size (its aspect is its target texture's when it renders into one). It renders nothing.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                return Engine.Objects.Where(go => go.activeInHierarchy && go.tag == "MainCamera")
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public float aspect { get { return targetTexture != null ? (float)targetTexture.width / targetTexture.height : (float)Screen.width / Screen.height; } }

        float HalfWidth { get { return orthographicSize * aspect; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3((position.x - cam.x) / (2f * HalfWidth) + 0.5f, (position.y - cam.y) / (2f * orthographicSize) + 0.5f, position.z - cam.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3(cam.x + (position.x - 0.5f) * 2f * HalfWidth, cam.y + (position.y - 0.5f) * 2f * orthographicSize, cam.z + position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }
    }
}
