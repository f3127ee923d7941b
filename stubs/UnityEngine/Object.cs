// Stand-in for the Unity engine: objects, game objects and their components, with only the
// members that the game's scripts and the start call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Destroyed objects count as null; game objects hold components and a child tree, and
    /// Instantiate copies them.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // A destroyed object counts as null, as in the engine.
        private static bool alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return alive(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return alive(a) || alive(b) ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        internal Object copy()
        {
            return (Object)MemberwiseClone();
        }

        // Copies a game object with its components and children into the scene and wakes the copy.
        public static Object Instantiate(Object original)
        {
            // A component given here fails the cast, whereas Unity copies its game object and
            // returns the copied component.
            GameObject copy = ((GameObject)original).copyTree();
            Engine.add(copy);
            Engine.awake(copy);
            return copy;
        }

        // The object goes at the end of the frame.
        public static void Destroy(Object obj)
        {
            Engine.destroyAtEnd.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Engine.scene.Remove(gameObject);
                foreach (Component c in gameObject.components)
                {
                    c.destroyed = true;
                }
                foreach (Transform child in gameObject.transform.children)
                {
                    DestroyImmediate(child.gameObject);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Renderer renderer
        {
            get { return gameObject.renderer; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    // Its messages (Awake, Start, Update, OnGUI) are called by name by the Engine.
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // The old parent keeps this child and null throws, whereas Unity moves the child
                // and takes null as detaching it.
                parentTransform = value;
                value.children.Add(this);
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public Transform transform { get; private set; }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Collider2D collider2D
        {
            get { return GetComponent<Collider2D>(); }
        }

        public bool CompareTag(string otherTag)
        {
            return tag == otherTag;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake at once on a script added to an active object; this stub never
            // does.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, unlike Unity, which throws.
            return Engine.scene.Where(o => o.CompareTag(tag)).ToArray();
        }

        // Each copied component keeps its fields; each copy gets its own Transform, children and
        // Material.
        internal GameObject copyTree()
        {
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag };
            copy.transform.position = transform.position;
            foreach (Component c in components)
            {
                Component component = (Component)c.copy();
                component.gameObject = copy;
                Renderer renderer = component as Renderer;
                if (renderer != null)
                {
                    renderer.material = new Material { color = renderer.material.color };
                }
                copy.components.Add(component);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.copyTree().transform.parent = copy.transform;
            }
            return copy;
        }
    }
}
