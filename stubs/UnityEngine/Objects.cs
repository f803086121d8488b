// Stand-in for the Unity engine (not Unity itself): objects, components, transforms and Instantiate/Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object reads as false and equals null.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be passed, since a component fails this cast, and child
            // objects are not copied; Unity also accepts a component, clones its whole object with
            // the children and returns the copied component.
            GameObject src = (GameObject)original;
            GameObject copy = new GameObject(src.name + "(Clone)");
            copy.tag = src.tag;
            copy.SetActive(src.activeSelf);
            copy.transform.localScale = src.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in src.components)
                if (!(c is Transform)) copy.AddComponent(c.GetType());
            for (int i = 1; i < src.components.Count; i++)
                CopyFields(src, copy, src.components[i], copy.components[i]);
            return copy;
        }

        // Copies what Unity serializes: public fields and [SerializeField] ones. References into the original
        // object are pointed at the copy; arrays are copied; other references (assets) stay shared.
        static void CopyFields(GameObject src, GameObject copy, Component from, Component to)
        {
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    object v = f.GetValue(from);
                    if (ReferenceEquals(v, src)) v = copy;
                    else if (v is Component && ReferenceEquals(((Component)v).gameObject, src)) v = copy.components[src.components.IndexOf((Component)v)];
                    else if (v is System.Array) v = ((System.Array)v).Clone();
                    f.SetValue(to, v);
                }
        }

        public static void Destroy(Object o) { Destroy(o, 0); }
        public static void Destroy(Object o, float t) { if (o) Engine.destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
        public static void DontDestroyOnLoad(Object o) { (o is Component ? ((Component)o).gameObject : (GameObject)o).keep = true; }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in Engine.scene.ToArray())
                if (g.activeInHierarchy && g.GetComponent(type)) return g.GetComponent(type);
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.scene.Add(this);
        }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Only the whole name is matched here; Unity also reads a name containing slashes as a
        /// path through parents.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.scene)
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) { Debug.Log(message); }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.Advance(c);
            if (!c.done) Engine.coroutines.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // The world position ignores the parent's scale here, while Unity scales localPosition
            // by the parent's scale before rotating and offsetting it.
            get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
            set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
        }
        public Quaternion rotation
        {
            get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
            set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
        }
        public Transform root { get { return parentTransform ? parentTransform.root : this; } }
        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
