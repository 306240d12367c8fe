// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Unity's null rule: a destroyed object compares equal to null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target) { Engine.Root(target).persistent = true; }

        // Clones the whole hierarchy; references to objects inside the original point at their copies.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be cloned: a component throws InvalidCastException, where
            // Unity clones its GameObject and returns the copy's matching component.
            GameObject copy = Clone((GameObject)(Object)original, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    for (Type t = pair.Key.GetType(); t != typeof(object); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Each instance field without [NonSerialized] is copied, private ones
                            // too, while Unity copies only the fields it serializes and leaves
                            // other private fields at their initial values.
                            if (!f.IsDefined(typeof(NonSerializedAttribute), false))
                            {
                                f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                            }
                        }
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Enter(copy);
            return (T)(Object)copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                    clone.gameObject = go;
                    go.components.Add(clone);
                    map[c] = clone;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                Clone(child.gameObject, go.transform, map);
            }
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object copy))
            {
                return copy;
            }
            if (value is Object[] array)
            {
                var result = (Object[])Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result[i] = (Object)Remap(array[i], map);
                }
                return result;
            }
            // Other values, lists among them, keep the same reference, so original and clone share
            // them; Unity gives the clone its own copy of serialized ones.
            return value;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool inScene, persistent;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
            {
                Engine.objects.Add(this);
                this.inScene = true;
            }
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && inScene)
            {
                Engine.Awaken(this);
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default(T);
            }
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

        public static GameObject Find(string name)
        {
            // The whole name is compared, so a name containing '/' matches only an object called
            // exactly that, whereas Unity reads it as a path through the hierarchy.
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy && !o.destroyed);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An unknown tag gives null here, where Unity throws a UnityException for a tag it has
            // not defined.
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy && !o.destroyed);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy && !o.destroyed).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awake, started;

        public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
    }

    // Positions and rotations are kept local; 2D only needs a rotation about z.
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                // Local position, rotation and scale stay as they were, so the world position
                // changes; Unity's parent setter keeps the world position instead.
                parentTransform = value;
                value?.children.Add(this);
                if (value != null && !value.gameObject.inScene && gameObject.inScene)
                {
                    Engine.Prefab(gameObject);
                }
            }
        }

        public Transform GetChild(int index) { return children[index]; }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : new Quaternion(parent.rotation.angle + localRotation.angle); }
            set { localRotation = parent == null ? value : new Quaternion(value.angle - parent.rotation.angle); }
        }

        public Vector3 position
        {
            get
            {
                if (parent == null)
                {
                    return localPosition;
                }
                // Only the direct parent's localScale stretches the offset; Unity also applies the
                // scale of every ancestor above it.
                Vector3 scaled = new Vector3(localPosition.x * parent.localScale.x, localPosition.y * parent.localScale.y, localPosition.z);
                return parent.position + parent.rotation.Turn(scaled);
            }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = new Quaternion(-parent.rotation.angle).Turn(value - parent.position);
                localPosition = new Vector3(local.x / parent.localScale.x, local.y / parent.localScale.y, local.z);
            }
        }

        public void Rotate(Vector3 eulers) { localRotation = new Quaternion(localRotation.angle + eulers.z); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
