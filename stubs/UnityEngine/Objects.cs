// Stand-in for the game engine (Unity): objects, components and the hierarchy, with only the
// members that the scripts call. Engine.cs runs the messages and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// No == overload, so a destroyed object stays unequal to null; Unity's Object compares equal
    /// to null once destroyed.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Done at the end of the frame, as the engine does.</summary>
        public static void Destroy(Object target)
        {
            Engine.destroy_queue.Add(target);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject game_object = target as GameObject ?? ((Component)target).gameObject;
            // Keeps the root even when target sits under a parent; Unity applies this only to root
            // objects and warns for others.
            game_object.transform.root.gameObject.is_kept = true;
        }

        /// <summary>Components of type T on objects active in the hierarchy.</summary>
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(game_object => game_object.activeInHierarchy)
                .SelectMany(game_object => game_object.components.OfType<T>()).ToArray();
        }

        public override string ToString()
        {
            // Only the name; Unity appends the type in parentheses.
            return name;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool is_kept;
        internal bool is_destroyed;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && !is_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public GameObject gameObject { get { return this; } }

        /// <summary>A RectTransform among the types replaces the plain Transform, as on UI objects.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type type in types.Where(type => !typeof(Transform).IsAssignableFrom(type)))
            {
                AddComponent(type);
            }
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
                if (!Engine.is_building && activeInHierarchy)
                {
                    Engine.Wake(behaviour);
                }
            }
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value || is_destroyed)
            {
                return;
            }
            bool was_active = activeInHierarchy;
            activeSelf = value;
            if (Engine.is_building || was_active == activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                Engine.Enable(this);
            }
            else
            {
                Engine.Disable(this);
            }
        }

        /// <summary>Calls the method, private ones too, on every script of an active object.</summary>
        public void SendMessage(string method_name, object value)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            // A method no script has is skipped silently; Unity's default RequireReceiver option
            // logs an error.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(behaviour, method_name, value);
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array; Unity throws for a tag missing from its tag
            // list.
            return Engine.objects.Where(game_object => game_object.activeInHierarchy && game_object.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool is_awake;
        internal bool is_started;

        /// <summary>Runs to the first yield now, then on after each frame's updates.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>position is the parent's position plus localPosition; rotation is kept local.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parent_transform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Keeps the world position, as the engine does.</summary>
        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                Vector3 world_position = position;
                parent_transform?.children.Remove(this);
                parent_transform = value;
                value?.children.Add(this);
                position = world_position;
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are not applied; Unity transforms localPosition by them.
            get { return parent_transform == null ? localPosition : parent_transform.position + localPosition; }
            set { localPosition = parent_transform == null ? value : value - parent_transform.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(0f, 0f, localRotation.eulerZ); }
        }

        public Transform root
        {
            get { return parent_transform == null ? this : parent_transform.root; }
        }

        public void Translate(float x, float y, float z)
        {
            // Ignores rotation; Unity's default Space.Self moves along the object's own axes.
            localPosition += new Vector3(x, y, z);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
