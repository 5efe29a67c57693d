// Stand-in for the Unity engine (not Unity, a plain replacement written from this game's scripts):
// the object model - Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject -
// with Unity's rule that a destroyed object equals null, plus coroutine yields and attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string name_;

        public virtual string name { get => name_; set => name_ = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name;

        /// <summary>
        /// Each overload casts the original to GameObject, so passing a component throws
        /// InvalidCastException here, unlike Unity, which clones the component's GameObject and
        /// returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)Host.Instantiate((GameObject)(Object)original, null, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Host.Instantiate((GameObject)(Object)original, null, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)(Object)Host.Instantiate((GameObject)(Object)original, parent, position, rotation);

        /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);

        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static T FindObjectOfType<T>() where T : Object => (T)Host.FindObjectOfType(typeof(T));

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.persistent = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        [NonSerialized] internal bool active = true, prefab, persistent;
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] public readonly Transform transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Host.Attach(this, transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Host.Refresh(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)Host.AddComponent(this, typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                    return t;
            }
            return default;
        }

        /// <summary>This object and its descendants, active ones only, as Unity's default.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy)
                return;
            foreach (Component c in t.gameObject.components)
            {
                if (c is T item && !c.destroyed)
                    found.Add(item);
            }
            for (int i = 0; i < t.childCount; i++)
                Collect(t.GetChild(i), found);
        }

        public void SendMessage(string methodName) => Host.SendMessage(this, methodName, null, false);

        public void SendMessage(string methodName, object value) => Host.SendMessage(this, methodName, value, true);

        /// <summary>
        /// The name is compared as a whole, so a path such as "Parent/Child" matches only an object
        /// with exactly that name, unlike Unity, which follows such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.FindObject(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Host.FindObject(go => go.tag == tag);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// Every primitive gets a MeshRenderer and a BoxCollider and no MeshFilter, unlike Unity,
        /// which also adds a MeshFilter and a collider matching the shape, such as a SphereCollider
        /// for a sphere.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, live, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public bool CompareTag(string t) => go.CompareTag(t);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        bool enabled_ = true;

        public bool enabled
        {
            get => enabled_;
            set
            {
                if (enabled_ == value)
                    return;
                enabled_ = value;
                Host.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));

        public void StopAllCoroutines() => Host.StopCoroutines(this);

        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.owner == this && t.method == methodName);

        public void Invoke(string methodName, float time) => Host.timers.Add(new Host.Timer(this, methodName, Time.time + time, -1));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.timers.Add(new Host.Timer(this, methodName, Time.time + time, repeatRate));
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var so = new T();
            Host.FillSerializedFields(so);
            return so;
        }
    }

    public sealed class Coroutine
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class DisallowMultipleComponent : Attribute { }

    /// <summary>
    /// Tooltip, Range and AddComponentMenu here drop their arguments, unlike Unity's, which keep
    /// them in public fields or properties such as tooltip, min and max.
    /// </summary>
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }
}
