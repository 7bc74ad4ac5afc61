// Stand-in for Unity's UnityEngine objects: Object, GameObject, Component, MonoBehaviour (Unity can't be had here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field that scene loading sets, as Unity's serializer does.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Base of everything the engine keeps: a name, and cloning, destroying and finding objects.
    /// </summary>
    public class Object
    {
        private static int count;
        internal readonly int id = ++count;                     //Orders contact pairs
        private string objectName;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var clones = new Dictionary<Object, Object>();
            GameObject source = Owner(original);
            GameObject copy = CloneTree(source, null, clones);
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, (Component)pair.Value, clones);
                }
            }
            copy.name = source.name + "(Clone)";
            return (T)clones[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Owner(copy).transform.position = position;
            Owner(copy).transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Only game objects can be destroyed in this stub, while Unity's Destroy also takes
        /// components. A destroyed object still compares unequal to null, unlike Unity, whose ==
        /// treats destroyed objects as null.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            Engine.destroys.Add((obj, Time.now + t));
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return SceneManager.shown.SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        private static GameObject Owner(Object obj)
        {
            return obj as GameObject ?? ((Component)obj).gameObject;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            clones[source] = copy;
            clones[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                clones[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, clones);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> clones)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    // All instance fields are copied, private ones included, unlike Unity, which
                    // copies only serialized fields: public ones or those marked [SerializeField].
                    field.SetValue(to, value is Object inside && clones.TryGetValue(inside, out Object copy) ? copy : value);  //A reference into the original points into the clone
                }
            }
        }
    }

    /// <summary>
    /// An object of the scene: a transform, a tag and its components.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            if (SceneManager.GetActiveScene().name != null)     //Before any scene is loaded, a prefab
            {
                SceneManager.objects.Add(this);
            }
        }

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return SceneManager.shown.FirstOrDefault(o => o.name == name);
        }

        public void SetActive(bool value)
        {
            // Only sets the flag; Unity also sends OnEnable or OnDisable.
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }
    }

    /// <summary>
    /// A script: the engine sends it Start, FixedUpdate, Update, LateUpdate and the contact messages by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    /// <summary>
    /// Yielded by a coroutine to wait that many seconds of game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
