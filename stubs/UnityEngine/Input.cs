// Stand-in for the engine's input, screen, camera and physics: a mouse driven by the host, an
// orthographic camera looking along +z, and box colliders hit by rays along +z.
using System.Linq;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static bool pressed, pressedThisFrame, releasedThisFrame;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressedThisFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && releasedThisFrame; }
        public static bool anyKey { get { return pressed; } }
        public static bool anyKeyDown { get { return pressedThisFrame; } }
        public static bool touchSupported { get { return false; } }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { return new Touch(); }
        public static bool backButtonLeavesApp { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 pixels in this stub, whatever the window; Unity reports the real
        /// screen size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first active camera of the scene.</summary>
        public static Camera main
        {
            get
            {
                // This stub takes the first active object that has a Camera, with no tag check;
                // Unity's main is the first enabled camera tagged MainCamera.
                return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 point)
        {
            Vector3 c = transform.position;
            float k = UnitsPerPixel;
            // The ray here always points along +z from the camera's plane, whatever the camera's
            // rotation or projection; Unity casts from the camera's real projection.
            return new Ray(new Vector3(c.x + (point.x - Screen.width / 2f) * k, c.y + (point.y - Screen.height / 2f) * k, c.z), Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            float k = UnitsPerPixel;
            return new Vector3((point.x - c.x) / k + Screen.width / 2f, (point.y - c.y) / k + Screen.height / 2f, point.z - c.z);
        }
    }

    /// <summary>A box: its centre at the transform's position, size times the transform's scale.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 c = transform.position, s = transform.lossyScale;
            float hx = Mathf.Abs(size.x * s.x) / 2f, hy = Mathf.Abs(size.y * s.y) / 2f, hz = Mathf.Abs(size.z * s.z) / 2f;
            // This box ignores rotation and the ray's direction and tests only a ray going along
            // +z; Unity's Collider.Raycast follows the ray's direction.
            if (Mathf.Abs(ray.origin.x - c.x) > hx || Mathf.Abs(ray.origin.y - c.y) > hy || c.z + hz < ray.origin.z) return false;
            float distance = Mathf.Max(0f, c.z - hz - ray.origin.z);
            if (distance > maxDistance) return false;
            hitInfo.collider = this;
            hitInfo.distance = distance;
            return true;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            return Raycast(ray, out RaycastHit hit, maxDistance, layerMask);
        }

        /// <summary>The nearest active collider on the layers of the mask that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (GameObject go in Engine.objects)
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component component in go.components)
                {
                    if (component is Collider collider && go.activeInHierarchy
                        && collider.Raycast(ray, out RaycastHit hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                    {
                        hitInfo = hit;
                        found = true;
                    }
                }
            }
            return found;
        }
    }
}
