// A plain stand-in for the Unity engine, not Unity itself: the objects, components and scripts'
// base class, holding only what the game's scripts, its plug-ins and the example host call, with
// the meaning Unity gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool isDestroyed => false;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object left, Object right)
        {
            bool leftNull = (object)left == null || left.isDestroyed;
            bool rightNull = (object)right == null || right.isDestroyed;
            return leftNull || rightNull ? leftNull && rightNull : ReferenceEquals(left, right);
        }

        public static bool operator !=(Object left, Object right) => !(left == right);

        public static implicit operator bool(Object target) => target != null;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be copied here, and any other original throws
            // InvalidCastException; Unity also clones a component together with its object.
            GameObject copy = Copy((GameObject)(Object)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (MonoBehaviour behaviour in copy.GetComponentsInTree().OfType<MonoBehaviour>())
            {
                if (behaviour.gameObject.activeInHierarchy) Engine.Awake(behaviour);
            }
            return (T)(Object)copy;
        }

        // Each component is a new instance of its class with the public fields of the original's.
        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            foreach (Component component in original.components)
            {
                Component target = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
                // Only public fields are copied here; Unity copies serialized fields, including
                // private ones marked for serialization, and leaves out what it cannot serialize.
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = field.GetValue(component);
                    if (value is IList && field.FieldType.IsGenericType) value = Activator.CreateInstance(field.FieldType, value);
                    field.SetValue(target, value);
                }
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object target)
        {
            // Only a GameObject is destroyed here, and a component is left as it is; Unity removes
            // that component.
            if (target is GameObject gameObject) gameObject.destroyPending = true;
        }

        /// <summary>
        /// The argument must be a GameObject here; Unity also accepts a component and keeps that
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, destroyPending, keptOnLoad;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(type => typeof(Transform).IsAssignableFrom(type)) ?? typeof(Transform);
            transform = (Transform)AddComponent(transformType);
            foreach (Type type in components.Where(type => type != transformType)) AddComponent(type);
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }
        public GameObject gameObject => this;
        internal override bool isDestroyed => destroyed;

        /// <summary>
        /// No OnEnable or OnDisable message is sent here, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal IEnumerable<Component> GetComponentsInTree() =>
            components.Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInTree()));

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(found => found.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(found => found.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(found => found.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool isDestroyed => gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        // A child's world position is its parent's plus its localPosition times the parent's scale.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.lossyScale);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 offset = value - parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(child => child.name == part);
                if (found == null) return null;
            }
            return found;
        }

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public bool IsInvoking(string methodName) => Engine.invokes.Any(call => ReferenceEquals(call.behaviour, this) && call.method == methodName);
    }
}
