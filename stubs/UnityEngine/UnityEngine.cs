// A plain stand-in for the Unity engine, not the engine: only the members that the scripts and
// the example call, and a frame loop (Scene.play) that runs the scripts at 60 frames a second.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

        //never goes past the target
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = new Vector3(target.x - current.x, target.y - current.y, target.z - current.z);
            float distance = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            d = d * (maxDistanceDelta / distance);
            return new Vector3(current.x + d.x, current.y + d.y, current.z + d.z);
        }
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        //turns around z, then x, then y, in degrees
        public static Quaternion Euler(float x, float y, float z)
        {
            return multiply(multiply(angleAxis(y, Vector3.up), angleAxis(x, new Vector3(1, 0, 0))), angleAxis(z, new Vector3(0, 0, 1)));
        }

        internal static Quaternion angleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360;
            float s = MathF.Sin(half) / MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        internal static Quaternion multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        //turns in local space; the sign of the quaternion is left as it comes
        public void Rotate(Vector3 axis, float angle)
        {
            rotation = Quaternion.multiply(rotation, Quaternion.angleAxis(angle, axis));
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// fixed at 1/60 here whatever the frame took, unlike Unity, where deltaTime is the
        /// measured time of the last frame
        /// </summary>
        public static float deltaTime => 1 / 60f;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Object
    {
        //an active copy of the prefab and of its components, put into the scene
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // the copy keeps the original's name and is always active here, unlike Unity, which
            // appends "(Clone)" to the name and copies the original's active state
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                Component c = (Component)component.MemberwiseClone();
                c.gameObject = copy;
                copy.components.Add(c);
            }
            Scene.objects.Add(copy);
            return copy;
        }

        public static void Destroy(GameObject gameObject)
        {
            // removes the object at once here, unlike Unity, which delays destruction until after
            // the current Update loop
            Scene.objects.Remove(gameObject);
            Scene.routines.RemoveAll(r => r.owner.gameObject == gameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        //the engine's log
        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Scene.Routine r = new Scene.Routine { owner = this, steps = routine };
            // every yield must be a WaitForSeconds here, since resume casts Current to it, unlike
            // Unity, which also accepts null and other yield instructions
            if (Scene.resume(r))
            {
                Scene.routines.Add(r);
            }
        }

        //calls the method by name, private ones too, the way the engine calls Start or Update
        internal void call(string methodName, object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // a method that is not found is skipped silently here, unlike Unity's SendMessage,
            // which by default logs an error when no component of the object has it
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool active = true;
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, params object[] args)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.call(methodName, args);
            }
        }

        //active objects of the scene only
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // a tag that is not defined gives null here, unlike Unity, which throws
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Scene.objects.Where(o => o.active && o.tag == tag).ToArray();
        }
    }

    /// <summary>
    /// The running scene and its frames, the host's side of the engine.
    /// </summary>
    public static class Scene
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
        static int frame;

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal int due;
        }

        public static void clear()
        {
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            frame = 0;
            Time.time = 0;
        }

        //runs the routine to its next yield; false once it ends
        internal static bool resume(Routine r)
        {
            if (!r.steps.MoveNext())
            {
                return false;
            }
            r.due = frame + (int)Math.Ceiling(((WaitForSeconds)r.steps.Current).seconds * 60 - 0.001);
            return true;
        }

        static bool live(GameObject gO)
        {
            return gO.active && objects.Contains(gO);
        }

        static void touch(GameObject gO, GameObject other)
        {
            if (live(gO) && live(other))
            {
                gO.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
            }
        }

        //lets that many seconds pass, 60 frames a second
        public static void play(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--)
            {
                frame++;
                Time.time = frame / 60f;

                List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour b in behaviours.Where(b => !b.started && live(b.gameObject)))
                {
                    b.started = true;
                    b.call("Start", []);
                }
                foreach (MonoBehaviour b in behaviours)
                {
                    if (b.started && live(b.gameObject))
                    {
                        b.call("Update", []);
                    }
                }

                foreach (Routine r in routines.Where(r => r.due <= frame).ToList())
                {
                    if (routines.Contains(r) && !resume(r))
                    {
                        routines.Remove(r);
                    }
                }

                //OnCollisionEnter once, when two active objects come to the same position
                HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
                List<GameObject> active = objects.Where(o => o.active).ToList();
                for (int i = 0; i < active.Count; i++)
                {
                    for (int j = i + 1; j < active.Count; j++)
                    {
                        GameObject a = active[i], b = active[j];
                        // contact here is exact equality of positions, unlike Unity, which tests
                        // colliders and calls OnCollisionEnter only where colliders and a
                        // rigidbody are involved
                        if (a.transform.position == b.transform.position && touching.Add((a, b)) && !contacts.Contains((a, b)))
                        {
                            touch(a, b);
                            touch(b, a);
                        }
                    }
                }
                contacts = touching;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
