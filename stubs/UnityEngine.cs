// A plain stand-in for the Unity engine, which cannot run here: only the members that src/,
// example/ and tests/ call. EngineLoop plays the engine's frame loop in game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity copies every component and child; this copy keeps only the name with "(Clone)"
        /// added, the tag and a box collider's size, and scripts on the original are not copied.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            BoxCollider box = source.GetComponent<BoxCollider>();
            if (box != null)
            {
                copy.AddComponent<BoxCollider>().size = box.size;
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Unity also destroys the object's children, does so only at the end of the frame, and
        /// accepts components. Here only the object itself is marked and removed, at once, and
        /// anything that is not a GameObject is ignored.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.destroyed = true;
                EngineLoop.objects.Remove(go);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return EngineLoop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public string tag = "Untagged";
        internal bool destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Unity runs a new script's Awake inside AddComponent on an active object; here Awake
        /// waits for the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineLoop.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is always the world position: unlike in Unity, a child does not move or turn
        /// with its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers, Space.Self);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            rotation = relativeTo == Space.Self ? rotation * Quaternion.Euler(eulers) : Quaternion.Euler(eulers) * rotation;
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;

        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }

        public void StartCoroutine(string methodName)
        {
            EngineLoop.Step(this, (IEnumerator)Call(methodName));
        }

        // The engine finds a script's Awake, Start, Update and OnCollisionEnter by name.
        internal object Call(string method, params object[] args)
        {
            MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return found == null ? null : found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public static Vector3 left
        {
            get { return new Vector3(-1, 0, 0); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a)
        {
            return a * -1;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator /(Vector3 a, float d)
        {
            return a * (1 / d);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        // As in the engine: about z first, then x, then y, in degrees.
        public static Quaternion Euler(Vector3 euler)
        {
            return Turn(euler.y, new Vector3(0, 1, 0)) * Turn(euler.x, new Vector3(1, 0, 0)) * Turn(euler.z, new Vector3(0, 0, 1));
        }

        static Quaternion Turn(float degrees, Vector3 axis)
        {
            double half = degrees * Math.PI / 360;
            Vector3 v = axis * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v + w t + u x t, where u is (x, y, z) and t is 2 (u x v).
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // A fixed 1/60 of a second, where Unity measures the real length of each frame.
            get { return 1f / EngineLoop.framesPerSecond; }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Action build = EngineLoop.scenes[name];
            Console.WriteLine("scene: " + name);
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                Object.Destroy(go);
            }
            build();
        }

        /// <summary>
        /// Prints the address instead of opening it, as PlayOneShot prints the clip's name instead
        /// of playing it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// The engine's frame loop, run by the host at 60 frames a second of game time. Scenes are
    /// the builders the host registers under each scene's name.
    /// </summary>
    public static class EngineLoop
    {
        public const int framesPerSecond = 60;
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        static int frame;
        static List<(MonoBehaviour owner, IEnumerator routine, double resumeAt)> waiting = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static double time
        {
            get { return (double)frame / framesPerSecond; }
        }

        public static void Frame()
        {
            frame++;
            Each(script =>
            {
                if (!script.awake)
                {
                    script.awake = true;
                    script.Call("Awake");
                }
            });
            Each(script =>
            {
                if (!script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            });
            // Physics runs before Update, as in the engine, so a crash shows in the same frame.
            Collide();
            Each(script =>
            {
                if (script.started)
                {
                    script.Call("Update");
                }
            });
            foreach ((MonoBehaviour owner, IEnumerator routine, double resumeAt) entry in waiting.ToArray())
            {
                // A destroyed object's coroutines stop with it.
                if (entry.owner.gameObject.destroyed)
                {
                    waiting.Remove(entry);
                }
                else if (time >= entry.resumeAt - 1e-6)
                {
                    waiting.Remove(entry);
                    Step(entry.owner, entry.routine);
                }
            }
        }

        // Runs a coroutine up to its next yield, and keeps it until its wait is over.
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Only a WaitForSeconds yield works here; Unity also accepts null, which waits one
                // frame, and other yield instructions.
                waiting.Add((owner, routine, time + ((WaitForSeconds)routine.Current).seconds));
            }
        }

        static void Each(Action<MonoBehaviour> call)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!go.destroyed && go.activeInHierarchy)
                    {
                        call(script);
                    }
                }
            }
        }

        /// <summary>
        /// Unity raises OnCollisionEnter only when a rigidbody is involved. Here every pair of
        /// active boxes that begins to overlap reports to the scripts on both objects, once until
        /// the pair parts.
        /// </summary>
        static void Collide()
        {
            BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    if (Overlap(boxes[i], boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                        if (!touching.Contains((boxes[i], boxes[j])))
                        {
                            Hit(boxes[i], boxes[j]);
                            Hit(boxes[j], boxes[i]);
                        }
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 p = a.transform.position + (-b.transform.position);
            return Math.Abs(p.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y) < (a.size.y + b.size.y) / 2 && Math.Abs(p.z) < (a.size.z + b.size.z) / 2;
        }

        static void Hit(BoxCollider box, BoxCollider other)
        {
            Collision collision = new Collision();
            collision.gameObject = other.gameObject;
            foreach (MonoBehaviour script in box.gameObject.components.OfType<MonoBehaviour>())
            {
                script.Call("OnCollisionEnter", collision);
            }
        }
    }
}
