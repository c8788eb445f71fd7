// Stand-in for Unity's engine (UnityEngine), which can't be had here: the object model.
// Objects compare equal to null once destroyed; Destroy takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = string.Empty;
        internal bool destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return _name; }
        internal virtual void SetName(string value) { _name = value; }

        public static void Destroy(Object obj) { UnityHost.Destroy(obj); }
        public static void DestroyObject(Object obj) { UnityHost.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go == null) return;
            if (go.transform.parent != null) Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects.");
            else go.persistent = true;
        }

        public static Object Instantiate(Object original) { return Prefabs.Instantiate(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Prefabs.Instantiate(original); }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = ReferenceEquals(x, null) || x.destroyed;
            bool yNull = ReferenceEquals(y, null) || y.destroyed;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        /// <summary>
        /// Writes the bare type name, where Unity writes the full type name, as in Cube
        /// (UnityEngine.GameObject).
        /// </summary>
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        internal override string GetName() { return _gameObject.name; }
        internal override void SetName(string value) { _gameObject.name = value; }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so turning it on or off calls no OnEnable or OnDisable, where
        /// Unity calls them for a component on an active object.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { UnityHost.StopCoroutines(this); }
    }

    /// <summary>Marks the components that AddComponent adds first, as Unity does.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform _transform;
        bool _activeSelf = true;
        internal bool isAsset;          // a prefab: never awake, never updated
        internal string placeholderName; // set on blank placeholder prefabs and their copies
        internal bool persistent;       // DontDestroyOnLoad

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            this.isAsset = isAsset;
            _transform = new Transform { _gameObject = this };
            components.Add(_transform);
            if (!isAsset) UnityHost.Register(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy
        {
            get { return !isAsset && _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        internal void SetActiveQuietly(bool value) { _activeSelf = value; }
        public void SetActive(bool value)
        {
            // Deactivating only clears the flag here, with no OnDisable call on the object's
            // components as Unity makes.
            _activeSelf = value;
            if (value) UnityHost.AwakeTree(this);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.type) == null) AddComponent(require.type);
            Component component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = this;
            components.Add(component);
            Prefabs.Fill(component);
            if (activeInHierarchy) UnityHost.Awake(component);
            return component;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            // A copy of a blank placeholder prefab takes the first component that it is asked for.
            if (placeholderName != null && !isAsset && components.Count == 1)
            {
                Type concrete = Prefabs.ConcreteType(type, placeholderName);
                return concrete == null ? null : AddComponent(concrete);
            }
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, found);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            // Only the links change: localPosition, angles and scale stay as they were, so the
            // world position moves, whereas Unity's parent setter and SetParent keep the world
            // position and adjust the local values.
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                if (gameObject.activeInHierarchy) UnityHost.AwakeTree(gameObject);
            }
        }
        public void SetParent(Transform value) { parent = value; }
        public bool IsChildOf(Transform parent) { return this == parent || (_parent != null && _parent.IsChildOf(parent)); }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        // Rotation is kept as angles only; world values compose positions, angles and scales without rotating.
        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set { localPosition = _parent == null ? value : Vector3.Unscale(value - _parent.position, _parent.lossyScale); }
        }
        public Vector3 eulerAngles
        {
            get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
        }
        /// <summary>
        /// This only adds to localEulerAngles; Unity composes the turn with the current rotation in
        /// local space, so results can differ once angles on several axes are involved.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) { localEulerAngles += new Vector3(xAngle, yAngle, zAngle); }
    }
}
