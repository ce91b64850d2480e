// Stand-in for the Unity engine, which these machines lack: only what the project's code calls, and
// the least needed to lay out a table. There is no renderer; physics casts test sphere colliders only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 back => new Vector3(0, 0, -1);

        internal float magnitude => (float)Math.Sqrt(Dot(this, this));

        /// <summary>A vector too short to have a direction stays zero.</summary>
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color red => new Color { r = 1, a = 1 };
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Object
    {
        /// <summary>Takes a game object off the table at once.</summary>
        public static void DestroyImmediate(Object obj) => GameObject.scene.Remove(obj as GameObject);
    }

    /// <summary>An object on the table. Every one made is in the scene until it is destroyed.</summary>
    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        public string tag;
        public int layer;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => scene.Find(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.FindAll(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public string name => gameObject.name;

        public Transform transform => this;
    }

    public class Collider : Component
    {
    }

    /// <summary>A sphere of the given radius about its object's position.</summary>
    public class SphereCollider : Collider
    {
        public float radius;
    }

    public class MonoBehaviour : Object
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public static class Debug
    {
        /// <summary>Draws nothing: there is no renderer.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>
        /// Sweeps a sphere from origin along direction and reports the nearest sphere collider on a
        /// layer in layerMask that it touches within maxDistance. A collider that the sphere already
        /// overlaps at origin is not hit.
        /// </summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = maxDistance;
            foreach (GameObject obj in GameObject.scene)
            {
                if ((layerMask & (1 << obj.layer)) == 0)
                {
                    continue;
                }
                foreach (SphereCollider sphere in obj.components.OfType<SphereCollider>())
                {
                    // The cast's centre touches the collider where it is radius + sphere.radius
                    // from the collider's centre: solve |m + t d| = reach for the first t. That t
                    // is below 0 for a collider behind the cast or one it starts inside.
                    float reach = radius + sphere.radius;
                    Vector3 m = origin - obj.transform.position;
                    float b = Vector3.Dot(m, d);
                    float c = Vector3.Dot(m, m) - reach * reach;
                    float disc = b * b - c;
                    if (disc < 0)
                    {
                        continue;
                    }
                    float t = -b - (float)Math.Sqrt(disc);
                    if (t < 0 || t > nearest)
                    {
                        continue;
                    }
                    nearest = t;
                    Vector3 centre = origin + d * t;
                    hitInfo.collider = sphere;
                    hitInfo.point = obj.transform.position + (centre - obj.transform.position) * (sphere.radius / reach);
                }
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask);
        }
    }
}
