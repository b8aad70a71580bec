/*
 * Stand-in for the Unity engine, not Unity itself: objects, components and the scene they live in,
 * worked out from the game's calls. A destroyed object compares equal to null and is false as a bool.
 * Objects that the host takes out of the scene with Engine.Prefab are found and run only once cloned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        private static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // Copies the object with its components and their serialized field values into the scene.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            foreach (Component component in source.components)
            {
                Component target = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
                foreach (FieldInfo field in Engine.SerializedFields(component.GetType()))
                {
                    object value = field.GetValue(component);
                    if (value is Array array)
                    {
                        value = array.Clone();
                    }
                    else if (value is IList && value.GetType().IsGenericType)
                    {
                        value = Activator.CreateInstance(value.GetType(), value);
                    }
                    // References are copied as they are. A field that points at another component
                    // of the original still points at the original in the clone, whereas Unity
                    // redirects such references to the copy.
                    field.SetValue(target, value);
                }
            }
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(object)original)];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = copy is GameObject go ? go.transform : ((Component)(object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        // Removes a GameObject with its components from the scene, or one component from its object.
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            // Destruction takes effect at once here. Unity destroys the object at the end of the
            // frame, so until then it still compares as alive.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(component => component.destroyed = true);
                Engine.objects.Remove(go);
            }
            else
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Components<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            // This stub only flips the flag. Unity would also send OnEnable or OnDisable to the
            // object's scripts.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.Active().FirstOrDefault(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Active().Where(go => go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    // Its message methods (Start, FixedUpdate, Update, OnTriggerEnter2D, OnMouseDown, ...) are called by name.
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.IsInvoking(this, methodName);
        }
    }

    // Objects have no parents here, so local and world positions are one.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localPosition { get { return position; } set { position = value; } }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
