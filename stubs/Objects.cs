// A plain stand-in for the Unity engine: objects, the scene's game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static long nextOrder;

        // Creation order, used to list objects the way they were made.
        internal long order;
        private string objectName = "";

        public Object()
        {
            order = nextOrder++;
        }

        internal void Renumber()
        {
            order = nextOrder++;
        }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // Clones the game object of original (a GameObject or one of its components) with a copy of
        // each component, placed at position and rotation with no parent. Returns the clone's
        // counterpart of original.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                source = sourceComponent.gameObject;
            }
            if (source == null)
            {
                throw new ArgumentException("Instantiate needs a GameObject or a Component.");
            }

            // Only the components of this one game object are copied; Unity's Instantiate also
            // clones every child, which this stub leaves out of the clone.
            GameObject clone = new GameObject(source.name + "(Clone)");
            clone.tag = source.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = source.transform.localScale;

            Object result = clone;
            if (original == source.transform)
            {
                result = clone.transform;
            }
            // The Transform is always the first component; the others are copied in order.
            for (int i = 1; i < source.components.Count; i++)
            {
                Component copy = source.components[i].CopyFor(clone);
                clone.components.Add(copy);
                if (original == source.components[i])
                {
                    result = copy;
                }
            }
            return result;
        }

        // Removes a game object and its children from the scene.
        public static void Destroy(Object obj)
        {
            // The object and its children leave the scene at once here, while Unity destroys at
            // the end of the frame; passing a component throws InvalidCastException in this stub,
            // whereas Unity removes just that component.
            GameObject go = (GameObject)obj;
            GameObject.scene.RemoveAll(other => other.transform.IsUnder(go.transform));
        }

        // Every component (or game object) of the scene that is a type, in creation order.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.scene)
            {
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            found.Sort((a, b) => a.order.CompareTo(b.order));
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        // The live scene: every game object made and not destroyed, in creation order.
        internal static List<GameObject> scene = new List<GameObject>();

        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        private Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            scene.Add(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return ownTransform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Finds the class by its simple name, here first and then in every loaded assembly.
        public Component AddComponent(string className)
        {
            Type found = FindComponentType(typeof(GameObject).Assembly, className);
            if (found == null)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    found = FindComponentType(assembly, className);
                    if (found != null)
                    {
                        break;
                    }
                }
            }
            if (found == null)
            {
                Debug.Log("AddComponent: no component class named " + className);
                return null;
            }
            return AddComponent(found);
        }

        private static Type FindComponentType(Assembly assembly, string className)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type t in types)
            {
                if (t != null && t.Name == className && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                {
                    return t;
                }
            }
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(string typeName)
        {
            foreach (Component c in components)
            {
                if (c.GetType().Name == typeName)
                {
                    return c;
                }
            }
            return null;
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

        public AudioSource audio
        {
            get { return gameObject.audio; }
        }

        public override string name
        {
            get { return gameObject != null ? gameObject.name : base.name; }
            set
            {
                if (gameObject != null)
                {
                    gameObject.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return gameObject.GetComponent(type);
        }

        // A field-by-field copy of this component belonging to another game object.
        internal virtual Component CopyFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.Renumber();
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    // Positions go down the hierarchy by translation only: a child's world position is its
    // parent's position plus its own localPosition. Rotation and scale are the object's own.
    public class Transform : Component
    {
        private Vector3 local = Vector3.zero;
        private Transform parentTransform;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        /// <summary>
        /// Unlike Unity, the parent's rotation and scale play no part in the world position here,
        /// and rotation is the object's own rather than a world rotation built from its parents.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                {
                    return local;
                }
                return parentTransform.position + local;
            }
            set
            {
                if (parentTransform == null)
                {
                    local = value;
                }
                else
                {
                    local = value - parentTransform.position;
                }
            }
        }

        // Keeps the world position, as the engine does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public void Rotate(Vector3 eulerAngles)
        {
            rotation = rotation * Quaternion.Euler(eulerAngles);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        // Moves along the transform's own axes.
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        internal bool IsUnder(Transform ancestor)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                if (t == ancestor)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
