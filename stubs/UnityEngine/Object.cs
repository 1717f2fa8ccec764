// A stand-in for the Unity engine, not the engine: only the members that the scripts in src/ call,
// plus what the host (example/) needs to drive them. No physics, no rendering.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null, as the scripts expect.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }
        private static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.destroyed;
        }

        /// <summary>
        /// Copies the object with its children, components and field values. References inside the
        /// copy point into the copy. The copy wakes at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (System.Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object inCopy))
                        {
                            field.SetValue(component, inCopy);
                        }
                    }
                }
            }
            Host.Awake(copies.Values.OfType<GameObject>());
            return copy;
        }
        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            // The Transform comes first and is the copy's own.
            foreach (Component component in original.components.Skip(1))
            {
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and a reference-typed field such as a List stays shared with the original; Unity
                // copies only serialized fields and gives the copy its own lists.
                var clone = (Component)component.MemberwiseClone();
                copies[component] = clone;
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// The object goes at the end of the frame, or after t seconds of scaled time.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                Host.Schedule(obj, t, () => Destroy(obj));
            }
            else
            {
                Host.doomed.Add(obj);
            }
        }

        /// <summary>
        /// Disabled scripts are found too; inactive objects are not.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Host.Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool isPrefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }
        public GameObject gameObject
        {
            get { return this; }
        }
        internal bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>
        /// A prefab and its children are kept out of the scene: never updated nor found.
        /// </summary>
        internal bool inPrefab
        {
            get { return isPrefab || transform.parent != null && transform.parent.gameObject.inPrefab; }
        }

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
        public void SetActive(bool value)
        {
            // Only sets the flag: unlike Unity, activating or deactivating here calls no Awake,
            // OnEnable or OnDisable on the object's scripts.
            active = value;
        }
        public static GameObject Find(string name)
        {
            return Host.Live().FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }
        public static GameObject FindWithTag(string tag)
        {
            return Host.Live().FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            return InChildren<T>(gameObject);
        }
        private static T InChildren<T>(GameObject searched) where T : Component
        {
            if (!searched.active)
            {
                return null;
            }
            T found = searched.GetComponent<T>();
            foreach (Transform child in searched.transform.children)
            {
                found = found ?? InChildren<T>(child.gameObject);
            }
            return found;
        }
    }

    public class Transform : Component
    {
        public Quaternion rotation = Quaternion.identity;
        internal Vector3 localPosition;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position
        {
            // Only the parent's position is added; Unity would also apply the parents' rotation
            // and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        /// <summary>
        /// A new parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }
        public int childCount
        {
            get { return children.Count; }
        }
        // Rotation stays identity here.
        public Vector3 right
        {
            get { return Vector3.right; }
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.Schedule(this, time, () => Host.Call(this, methodName));
        }
        /// <summary>
        /// Runs to the first yield at once.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Step(this, routine);
        }
        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.Method(this, methodName).Invoke(this, null));
        }
    }
}
