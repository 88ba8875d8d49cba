// Stand-in for the Unity engine's built-in components. Colliders are axis-aligned boxes in world
// space and a camera looks along +z from its own x/y (one screen unit is one world unit); the rest
// (audio, animation, text, renderers, rigidbody, wheels, meshes) only hold their state.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector3 Min { get { return transform.position; } }
        internal virtual Vector3 Max { get { return transform.position; } }

        internal bool Overlaps(Collider o)
        {
            Vector3 a0 = Min, a1 = Max, b0 = o.Min, b1 = o.Max;
            return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
        }

        /// <summary>Distance along the ray to the box, or -1 when it misses or the ray starts inside.</summary>
        internal float Hit(Ray ray)
        {
            Vector3 lo = Min, hi = Max;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < l[i] || o[i] > h[i]) return -1;
                    continue;
                }
                float t1 = (l[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        Vector3 Half
        {
            get { Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
        }
        internal override Vector3 Min { get { return transform.position + center - Half; } }
        internal override Vector3 Max { get { return transform.position + center + Half; } }
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            // The ray starts at the camera's x/y plus the screen point and always points along +z,
            // ignoring rotation and projection. In Unity, screen points are pixels.
            return new Ray(new Vector3(c.x + p.x, c.y + p.y, c.z), Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 p) { return p - transform.position; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p + transform.position; }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true, isPlaying;
        public float pitch = 1f, maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// PlayOneShot does nothing here, unlike Unity, which plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public bool Play() { isPlaying = true; return true; }
        public bool Play(string clipName) { return Play(); }
        public void Stop() { isPlaying = false; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 centerOfMass;
    }

    /// <summary>State only: rpm stays what it is set to.</summary>
    public class WheelCollider : Component
    {
        public float steerAngle, motorTorque, brakeTorque, rpm;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals;
        public Vector4[] tangents;
        public Color[] colors;
        public Vector2[] uv;
        public int[] triangles = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            // Clear leaves normals, tangents, colors and uv as they were, unlike Unity's
            // Mesh.Clear, which clears all vertex data.
            triangles = new int[0];
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }
}
