// A plain stand-in for the Unity engine, which is not rebuilt: objects, components and the scene they live in.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here; any other object makes the cast throw. Unity
            // also accepts a component, clones its whole object and returns the copied component.
            var clone = Clone((GameObject)original, null);
            clone.name = original.name + "(Clone)";
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = (GameObject)Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var clone = (GameObject)original.MemberwiseClone();
            clone.components = new List<Component>();
            foreach (var component in original.components)
            {
                // Each component is copied field by field, so a list or other reference field is
                // shared by the clone and the original. Unity gives the clone its own copies of
                // serialized fields.
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour) behaviour.started = false;
                if (copy is Transform transform)
                {
                    clone.transform = transform;
                    transform.children = new List<Transform>();
                    transform.parentTransform = null;
                }
                clone.components.Add(copy);
            }
            clone.transform.SetParent(parent);
            foreach (var child in original.transform.children) Clone(child.gameObject, clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName) =>
            Engine.StartCoroutine(this, (System.Collections.IEnumerator)Call(methodName, null));

        public static void print(object message) => Debug.Log(message);

        internal bool Has(string method) => GetType().GetMethod(method, Flags) != null;

        internal object Call(string method, object value)
        {
            var m = GetType().GetMethod(method, Flags);
            if (m == null) return null;
            var args = m.GetParameters().Length == 0 ? null : new[] { value };
            return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(transform);
        }

        public bool activeSelf => active;
        /// <summary>
        /// Only the flag changes: OnEnable and OnDisable are not called, unlike in Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string method, object value = null)
        {
            var receivers = components.OfType<MonoBehaviour>().Where(b => b.Has(method)).ToList();
            if (receivers.Count == 0) Debug.Log("SendMessage " + method + " has no receiver!");
            foreach (var behaviour in receivers) behaviour.Call(method, value);
        }

        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            var found = Engine.Active(Engine.roots).FirstOrDefault(t => t.name == path[0]);
            foreach (var part in path.Skip(1))
                found = found?.children.FirstOrDefault(t => t.gameObject.active && t.name == part);
            return found?.gameObject;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform parent)
        {
            (parentTransform?.children ?? Engine.roots).Remove(this);
            parentTransform = parent;
            (parent?.children ?? Engine.roots).Add(this);
        }
    }
}
