// Stand-in for the game engine (UnityEngine): cameras, renderers as boxes, view frustums, ray casts
// and textures. There is no renderer and no physics engine: a renderer is a unit box scaled by its
// transform. Not the engine; only what the scripts, the host and the other stand-ins use.
using System;
using System.IO;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60, aspect = 16f / 9, nearClipPlane = 0.3f, farClipPlane = 1000;

        /// <summary>The enabled camera on a live object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && go.tag == "MainCamera" && cam.isActiveAndEnabled) return cam;
                }
                return null;
            }
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            var direction = new Vector3((position.x - 0.5f) * 2 * tan * aspect, (position.y - 0.5f) * 2 * tan, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public readonly Material material = new Material();

        /// <summary>Whether an enabled camera saw it in the last frame.</summary>
        public bool isVisible { get; internal set; }

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public static class GeometryUtility
    {
        /// <summary>Left, right, bottom, top, near and far planes, their normals pointing inwards.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3 p = camera.transform.position;
            Quaternion r = camera.transform.rotation;
            float ty = (float)Math.Tan(camera.fieldOfView * Math.PI / 360), tx = ty * camera.aspect;
            Vector3 f = r * Vector3.forward;
            return new[]
            {
                new Plane(r * new Vector3(1, 0, tx), p), new Plane(r * new Vector3(-1, 0, tx), p),
                new Plane(r * new Vector3(0, 1, ty), p), new Plane(r * new Vector3(0, -1, ty), p),
                new Plane(f, p + f * camera.nearClipPlane), new Plane(-f, p + f * camera.farClipPlane),
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 e = bounds.size / 2;
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal;
                float reach = e.x * Math.Abs(n.x) + e.y * Math.Abs(n.y) + e.z * Math.Abs(n.z);
                if (plane.GetDistanceToPoint(bounds.center) + reach < 0) return false;
            }
            return true;
        }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest box of a live renderer that the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            double nearest = double.PositiveInfinity;
            foreach (GameObject go in Engine.objects)
            {
                Renderer r = go.GetComponent<Renderer>();
                if (r == null || !go.activeInHierarchy) continue;
                double t = Enter(ray, r.bounds);
                if (t >= 0 && t <= maxDistance && t < nearest) nearest = t;
            }
            if (double.IsPositiveInfinity(nearest)) return false;
            hitInfo.point = ray.origin + ray.direction * (float)nearest;
            return true;
        }

        static double Enter(Ray ray, Bounds box)
        {
            double near = double.NegativeInfinity, far = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                double o = Axis(ray.origin, i), d = Axis(ray.direction, i), min = Axis(box.min, i), max = Axis(box.max, i);
                if (Math.Abs(d) < 1e-9)
                {
                    if (o < min || o > max) return -1;
                    continue;
                }
                double t1 = (min - o) / d, t2 = (max - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    /// <summary>Keeps only whether it plays: there is no video.</summary>
    public class MovieTexture : Texture
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    /// <summary>Serves file URLs only, looking for the file on a worker thread as a download would.
    /// Until that is done, or where there is no such file, the texture is a blank one; else it is
    /// the file, named after it.</summary>
    public class WWW
    {
        readonly string path;
        readonly Task<bool> download;

        public WWW(string url)
        {
            path = url.StartsWith("file://") ? new Uri(url).LocalPath : null;
            download = Task.Run(() => path != null && File.Exists(path));
        }

        public bool isDone => download.IsCompleted;
        public Texture2D texture => isDone && download.Result ? new Texture2D { name = Path.GetFileName(path) } : new Texture2D();
    }
}
