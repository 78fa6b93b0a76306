// Stand-in for the Unity engine (plain, for building and running the scripts here): the frame
// loop, time, input, level loading and 2D physics. Engine is the host's side: it holds the scene
// and runs one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();

        /// <summary>Empties the scene, for a new run.</summary>
        public static void Reset()
        {
            scene.Clear();
            kept.Clear();
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.Hold(new string[0], new Dictionary<string, float>());
            Input.NextFrame();
            Application.levelToLoad = null;
        }

        /// <summary>Takes an object out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            scene.Remove(obj);
            return obj;
        }

        /// <summary>
        /// Start on each behaviour not yet started, then Update on each enabled one, in creation
        /// order; then the bodies move. Returns the level that Application.LoadLevel asked for,
        /// once the scene is emptied of all not kept on load, or null.
        /// </summary>
        public static string Frame()
        {
            Time.frameCount++;
            Input.NextFrame();
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && scene.Contains(b.gameObject))
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled && scene.Contains(b.gameObject)) b.Call("Update");
            foreach (GameObject o in scene.ToArray())
                if (o.rigidbody2D != null) o.rigidbody2D.Step();
            string level = Application.levelToLoad;
            if (level == null) return null;
            Application.levelToLoad = null;
            scene.RemoveAll(o => !kept.Contains(o));
            System.Console.WriteLine("level " + level + " loaded");
            return level;
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject o in scene)
                foreach (Component c in o.components)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static IEnumerable<Collider2D> Colliders()
        {
            foreach (GameObject o in scene.ToArray())
                foreach (Component c in o.components)
                    if (c is Collider2D && ((Collider2D)c).enabled) yield return (Collider2D)c;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static int frameCount;
        /// <summary>One frame of 1/60 s, scaled.</summary>
        public static float deltaTime { get { return timeScale / 60; } }
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>(), pressed = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The host's keyboard: what is held, and each axis' value, for the frames to come.</summary>
        public static void Hold(IEnumerable<string> buttons, Dictionary<string, float> axisValues)
        {
            held = new HashSet<string>(buttons);
            axes = axisValues;
        }

        internal static void NextFrame()
        {
            pressed = new HashSet<string>(held);
            pressed.ExceptWith(heldBefore);
            heldBefore = new HashSet<string>(held);
        }

        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return pressed.Contains(name); }
        public static bool GetKeyDown(string name) { return pressed.Contains(name); }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0;
        }
    }

    public static class Application
    {
        internal static string levelToLoad;

        public static void LoadLevel(string name) { levelToLoad = name; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled collider on a layer of the mask that the ray crosses within the distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = distance;
            foreach (Collider2D c in Engine.Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float enter = 0, exit = nearest;
                if (!Slab(origin.x, direction.x, c.Left, c.Right, ref enter, ref exit)) continue;
                if (!Slab(origin.y, direction.y, c.Bottom, c.Top, ref enter, ref exit)) continue;
                nearest = enter;
                hit.collider = c;
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float a = (min - origin) / direction, b = (max - origin) / direction;
            enter = System.Math.Max(enter, System.Math.Min(a, b));
            exit = System.Math.Min(exit, System.Math.Max(a, b));
            return enter <= exit;
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        /// <summary>Each new name takes the next user layer, from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (!layers.TryGetValue(layerName, out layer)) layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }
    }
}
