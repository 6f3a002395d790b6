// Stand-in for the Unity engine's vector types, camera and physics: only what src/ calls. Raycast
// tests rays against axis-aligned BoxColliders; no physics engine runs here.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            this.origin = origin;
            this.direction = direction * (1 / length);
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public class Collider : Component
    {
    }

    /// <summary>An axis-aligned box of size around its object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        /// <summary>The camera on the active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    if (obj.GetComponent<Camera>())
                    {
                        return obj.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        /// <summary>src/ asks only for the screen centre, so every point gives the gaze ray.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // Unity starts this ray on the camera's near clip plane; this stub starts it at the
            // camera's position.
            return new Ray(transform.position, transform.forward);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // Unity's overload uses Physics.DefaultRaycastLayers, which leaves out the Ignore
            // Raycast layer 2; this stub passes ~0, so objects on layer 2 are hit too.
            return Raycast(ray, out hitInfo, Mathf.Infinity, ~0);
        }

        /// <summary>
        /// Finds the nearest box the ray crosses on an active object whose layer is in layerMask.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (GameObject obj in GameObject.all)
            {
                BoxCollider box = obj.GetComponent<BoxCollider>();
                if (box && obj.activeInHierarchy && (layerMask & (1 << obj.layer)) != 0)
                {
                    float distance = Entry(ray, obj.transform.position, box.size);
                    if (distance <= nearest)
                    {
                        nearest = distance;
                        hitInfo.collider = box;
                    }
                }
            }
            return hitInfo.collider;
        }

        // Distance along the ray to where it enters the box, or NaN (never nearest) where it misses.
        static float Entry(Ray ray, Vector3 center, Vector3 size)
        {
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] low = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] high = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (origin[i] < low[i] || origin[i] > high[i])
                    {
                        return float.NaN;
                    }
                    continue;
                }
                float t1 = (low[i] - origin[i]) / direction[i];
                float t2 = (high[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // A box the ray starts inside gives near 0 and counts as a hit here, unlike Unity,
            // whose Raycast does not detect colliders that contain the ray's origin.
            return near <= far ? near : float.NaN;
        }
    }
}
