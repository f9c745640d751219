// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform and SerializeField.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Instantiate(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Instantiate(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }

        /// <summary>Destroyed once t seconds have passed.</summary>
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        readonly Transform ownTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            Engine.objects.Add(this);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public Transform transform { get { return ownTransform; } }
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.owner = this;
            components.Add(component);
            Engine.Awaken(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Awaken(this);
        }

        public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true); }
        public void BroadcastMessage(string methodName) { Engine.BroadcastMessage(this, methodName); }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }

        /// <summary>What the engine does when the object first becomes active.</summary>
        internal virtual void OnEngineAwake() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        /// <summary>
        /// Setting enabled here only stores the flag; Unity also calls OnEnable or OnDisable on a
        /// MonoBehaviour when the value changes.
        /// </summary>
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal override void OnEngineAwake() { Engine.Invoke(this, "Awake", null, false); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 scale = Vector3.one;
        Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } }
        public Vector3 localPosition { get { return local; } set { local = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

        /// <summary>The scale in the world: the product of the scales up the hierarchy.</summary>
        public Vector3 lossyScale
        {
            get { return parent == null ? scale : Multiply(parent.lossyScale, scale); }
        }

        public Vector3 position
        {
            // The world position here uses only the parents' positions and scales, with no
            // rotation; Unity also applies each parent's rotation.
            get { return parent == null ? local : parent.position + Multiply(parent.lossyScale, local); }
            set
            {
                if (parent == null) { local = value; return; }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                local = new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
            }
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            // Only the world position is kept here, and localScale and localRotation stay as they
            // were; Unity's SetParent also adjusts them so that the world rotation and scale are
            // kept.
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
        }

        static Vector3 Multiply(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }
}
