// Stands in for the Unity engine, which is not rebuilt here: only the members that the scripts in src/ call,
// plus the little a host does for them (a scene with a frame loop, plain box physics, keys fed in).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    // The scripts only turn about z, so a rotation holds just that angle, in degrees.
    public struct Quaternion
    {
        internal float angle;
    }

    public enum Space { World, Self }

    public enum ForceMode { Impulse }

    public class Object
    {
        // Copies a template (name, tag and each component with its field values) into the scene.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var component = original as Component;
            var source = original as GameObject ?? component.gameObject;
            // Every field is copied as it stands, private ones included, and reference fields such
            // as a Rigidbody's touching set end up shared between original and clone, whereas
            // Unity builds fresh objects from serialized data.
            var clone = (GameObject)source.MemberwiseClone();
            clone.components = source.components.Select(c =>
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                return copy;
            }).ToList();
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Scene.objects.Add(clone);
            return (T)(component == null ? clone : (Object)clone.components[source.components.IndexOf(component)]);
        }

        /// <summary>
        /// The object leaves the scene at once and a Component argument throws; Unity defers
        /// destruction until the end of the frame and can destroy a single component.
        /// </summary>
        public static void Destroy(Object obj) => Scene.objects.Remove((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Scene.objects.FirstOrDefault(g => g.name == name);

        public override string ToString() => name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
        {
            double a = relativeTo == Space.Self ? rotation.angle * Math.PI / 180 : 0;
            position += new Vector3((float)(x * Math.Cos(a) - y * Math.Sin(a)), (float)(x * Math.Sin(a) + y * Math.Cos(a)), z);
        }

        /// <summary>
        /// The x and y angles are ignored, while Unity turns about all three axes.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation.angle += z;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        internal HashSet<Collider> touching = new HashSet<Collider>();

        // An impulse on a body of mass 1.
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Camera : Component
    {
        public float orthographicSize, aspect;

        /// <summary>
        /// The first object with a Camera wins; Unity looks for a camera tagged MainCamera.
        /// </summary>
        public static Camera main => Scene.objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// Each frame counts as exactly 1/60 s, while Unity measures the real frame time.
        /// </summary>
        public static float deltaTime => 1f / 60;
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyUp(string name) => before.Contains(name) && !held.Contains(name);
        public static bool GetButtonDown(string name) => name == "Jump" && held.Contains("space") && !before.Contains("space");

        /// <summary>
        /// Only Horizontal is read, and it snaps to -1, 0 or 1 with no smoothing, unlike Unity's
        /// eased axis values.
        /// </summary>
        public static float GetAxis(string name) =>
            name == "Horizontal" ? (GetKey("right") || GetKey("d") ? 1 : 0) - (GetKey("left") || GetKey("a") ? 1 : 0) : 0;
    }

    // The host's part: the objects in the scene, and frames of scripts then physics.
    public static class Scene
    {
        const float Gravity = 9.81f, Skin = 0.01f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static GameObject Add(GameObject gameObject)
        {
            objects.Add(gameObject);
            return gameObject;
        }

        public static void Clear()
        {
            objects.Clear();
            started.Clear();
            Input.held.Clear();
        }

        public static void Frame(params string[] keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<string>(keys);
            foreach (var gameObject in objects.ToArray())
            {
                foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!objects.Contains(gameObject))
                    {
                        break;
                    }
                    if (started.Add(script))
                    {
                        Send(script, "Start");
                    }
                    Send(script, "Update");
                }
            }
            foreach (var gameObject in objects.ToArray())
            {
                var body = gameObject.GetComponent<Rigidbody>();
                if (body != null && objects.Contains(gameObject))
                {
                    Move(body);
                }
            }
        }

        // Falls under gravity, lands on the top of a solid collider, and sends the trigger messages.
        static void Move(Rigidbody body)
        {
            var t = body.transform;
            float dt = Time.deltaTime, bottom = t.position.y - t.localScale.y / 2;
            body.velocity.y -= Gravity * dt;
            t.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, body.velocity.z * dt);
            var colliders = objects.Where(g => g != body.gameObject)
                .Select(g => g.GetComponent<Collider>()).Where(c => c != null && c.enabled).ToList();
            foreach (var c in colliders)
            {
                float top = c.transform.position.y + c.transform.localScale.y / 2;
                if (!c.isTrigger && body.velocity.y <= 0 && bottom >= top - Skin && t.position.y - t.localScale.y / 2 < top
                    && Touch(t, c.transform, v => v.x))
                {
                    t.position.y = top + t.localScale.y / 2;
                    body.velocity.y = 0;
                }
            }
            var now = colliders.Where(c => Touch(t, c.transform, v => v.x) && Touch(t, c.transform, v => v.y)).ToHashSet();
            var entered = now.Except(body.touching).ToList();
            var left = body.touching.Except(now).ToList();
            body.touching = now;
            foreach (var script in body.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                entered.ForEach(c => Send(script, "OnTriggerEnter", c));
                left.ForEach(c => Send(script, "OnTriggerExit", c));
            }
        }

        static bool Touch(Transform a, Transform b, Func<Vector3, float> axis) =>
            Math.Abs(axis(a.position) - axis(b.position)) <= (axis(a.localScale) + axis(b.localScale)) / 2 + Skin;

        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
