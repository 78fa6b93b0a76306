// Stand-in for the Unity engine (plain, for building and running the scripts here): objects,
// components and the behaviours the scripts derive from. No rendering, audio or animation clips:
// what a player would see or hear is printed, one line each.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Puts a copy of a GameObject, with copies of its components, into the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the copy keeps the source's name with no "(Clone)" suffix. Its
            // components are shallow MemberwiseClone copies, and a behaviour already started in
            // the source stays started, so Start is not called on it.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                Component k = c.Copy(copy);
                if (k is Transform) copy.transform = (Transform)k;
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Removes the object at once, while Unity destroys at the end of the frame. Here a
        /// component argument throws InvalidCastException, whereas Unity destroys just that
        /// component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.scene.Remove((GameObject)obj); }

        public static void DontDestroyOnLoad(Object obj) { Engine.kept.Add((GameObject)obj); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        /// <summary>A new object is in the scene; Engine.Prefab takes it out.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.Find(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        /// <summary>Calls the named method, public or not, on every MonoBehaviour of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no behaviour has is skipped silently here, while Unity's default
            // SendMessage logs an error.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) ((MonoBehaviour)c).Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        internal Component Copy(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            owner.components.Add(c);
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string methodName, object value = null)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
        public void Translate(Vector3 translation) { position = position + translation; }
    }

    /// <summary>Draws nothing: a one-unit sprite, so its bounds are its object's scale.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds { get { return new Bounds { size = transform.localScale }; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played; read by the host.</summary>
        public string state;

        public void Play(string stateName)
        {
            if (stateName == state) return;
            state = stateName;
            System.Console.WriteLine(gameObject.name + " animates " + stateName);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            System.Console.WriteLine("sound " + gameObject.name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            System.Console.WriteLine("sound " + gameObject.name + " stops");
        }
    }

    /// <summary>A box of its object's position and localScale.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        Rigidbody2D attached;

        /// <summary>The body of the collider's own object, unless the host attaches it to another.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get { return attached ?? rigidbody2D; }
            // Settable in this stub; Unity's attachedRigidbody is read-only.
            set { attached = value; }
        }

        internal float Left { get { return transform.position.x - System.Math.Abs(transform.localScale.x) / 2; } }
        internal float Right { get { return transform.position.x + System.Math.Abs(transform.localScale.x) / 2; } }
        internal float Bottom { get { return transform.position.y - System.Math.Abs(transform.localScale.y) / 2; } }
        internal float Top { get { return transform.position.y + System.Math.Abs(transform.localScale.y) / 2; } }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public float gravityScale = 1;

        public void AddForce(Vector2 force) { velocity = velocity + force * (Time.deltaTime / mass); }

        /// <summary>One frame: gravity, then the move; a falling body stops on top of a solid collider.</summary>
        internal void Step()
        {
            float dt = Time.deltaTime;
            velocity = velocity + Vector2.down * (9.81f * gravityScale * dt);
            Vector3 next = transform.position + (Vector3)(velocity * dt);
            Collider2D own = collider2D;
            // No trigger or collision messages are sent here, unlike Unity. The only contact
            // handled is landing on a non-trigger collider.
            if (velocity.y < 0 && own != null && own.enabled)
            {
                float dx = next.x - transform.position.x, bottom = own.Bottom + next.y - transform.position.y;
                foreach (Collider2D c in Engine.Colliders())
                {
                    if (c == own || c.isTrigger || c.Top > own.Bottom + 0.001f || c.Top < bottom) continue;
                    if (own.Right + dx <= c.Left || own.Left + dx >= c.Right) continue;
                    next.y += c.Top - bottom;
                    bottom = c.Top;
                    velocity.y = 0;
                }
            }
            transform.position = next;
            transform.Rotate(0, 0, angularVelocity * dt);
        }
    }
}
