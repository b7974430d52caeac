// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform. A destroyed Object compares equal to null, as in Unity. The lifecycle calls
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) and coroutines are driven by PlayerLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized]
        internal bool destroyed;
        string m_Name;

        public string name
        {
            get { return this is Component ? ((Component)this).gameObject.name : m_Name; }
            set
            {
                if (this is Component)
                {
                    ((Component)this).gameObject.name = value;
                }
                else
                {
                    m_Name = value;
                }
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other || other == null && this == null;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Unity writes the full type name, such as UnityEngine.GameObject, where this uses the
            // short name.
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return PlayerLoop.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return PlayerLoop.Clone(original, null, null, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return PlayerLoop.Clone(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return PlayerLoop.Clone(original, position, rotation, parent);
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            PlayerLoop.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity keeps only root objects and warns when given a child; this stub marks the
            // child's whole root instead.
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized]
        internal List<Component> components = new List<Component>();
        [NonSerialized]
        internal bool dontDestroyOnLoad;
        [NonSerialized]
        internal bool asset;
        bool m_ActiveSelf = true;
        string m_Tag = "Untagged";

        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Unity gives a new GameObject a plain Transform; here it is a RectTransform, which
            // transform then finds at index 0.
            AddComponent<RectTransform>();
            PlayerLoop.roots.Add(this);
        }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            m_ActiveSelf = active;
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here; Unity throws when the tag is not defined in its tag
            // list.
            set { m_Tag = value; }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return m_ActiveSelf && !destroyed && !asset && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf)
            {
                return;
            }
            if (value)
            {
                m_ActiveSelf = true;
                PlayerLoop.Activate(this);
            }
            else
            {
                bool wasActive = activeInHierarchy;
                m_ActiveSelf = false;
                if (wasActive)
                {
                    PlayerLoop.Deactivate(this);
                }
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return default(T);
            }
            T found = GetComponent<T>();
            if (found != null && !found.Equals(null))
            {
                return found;
            }
            foreach (Transform child in transform)
            {
                found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null && !found.Equals(null))
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                PlayerLoop.Awaken(component);
            }
            return component;
        }

        /// <summary>
        /// Unlike Unity, this also reaches components on inactive objects, and a method name with
        /// no receiver is ignored rather than logged as an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    PlayerLoop.Call(component, methodName, value);
                }
            }
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in PlayerLoop.AllObjects())
            {
                if (go.activeInHierarchy && go.name == path[path.Length - 1] && go.HasPath(path))
                {
                    return go;
                }
            }
            return null;
        }

        bool HasPath(string[] path)
        {
            Transform t = transform;
            for (int i = path.Length - 1; i >= 0; i--)
            {
                if (t == null || (path[i].Length > 0 && t.name != path[i]))
                {
                    return false;
                }
                t = t.parent;
            }
            return true;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return PlayerLoop.AllObjects().Where(go => go.activeInHierarchy && go.m_Tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized]
        GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
            internal set { m_GameObject = value; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public void SendMessage(string methodName, object value = null)
        {
            m_GameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled)
                {
                    return;
                }
                m_Enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour)
                {
                    PlayerLoop.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized]
        internal bool awoken;
        [NonSerialized]
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                PlayerLoop.coroutines.Remove(routine);
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.coroutines.RemoveAll(c => c.owner == this && c.routine == routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.coroutines.RemoveAll(c => c.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        internal Transform m_Parent;
        [NonSerialized]
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        /// <summary>
        /// Unlike Unity, rotation is a plain stored value: it is not combined with the parent's
        /// rotation and does not move or turn children.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is just the sum of local positions up the parent chain; the parent
            // rotation and scale that Unity applies are ignored.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_Parent == null ? this : m_Parent.root; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (m_Parent != null)
            {
                m_Parent.children.Remove(this);
            }
            else
            {
                PlayerLoop.roots.Remove(gameObject);
            }
            m_Parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else
            {
                PlayerLoop.roots.Add(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            if (!wasActive && gameObject.activeInHierarchy)
            {
                PlayerLoop.Activate(gameObject);
            }
            else if (wasActive && !gameObject.activeInHierarchy)
            {
                PlayerLoop.Deactivate(gameObject);
            }
        }

        /// <summary>
        /// Enumeration walks a copy of the child list, so children can be reparented or destroyed
        /// during a loop; Unity enumerates the live list by index.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// Every transform here is a RectTransform; anchoredPosition is the local position's x and y.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        /// <summary>
        /// This stub has no anchors or pivot, so offsetMin is the lower-left corner around a
        /// centred pivot; Unity measures it from the lower-left anchor.
        /// </summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - new Vector2(sizeDelta.x / 2, sizeDelta.y / 2); }
            set
            {
                Vector2 offsetMax = anchoredPosition + new Vector2(sizeDelta.x / 2, sizeDelta.y / 2);
                sizeDelta = offsetMax - value;
                anchoredPosition = value + new Vector2(sizeDelta.x / 2, sizeDelta.y / 2);
            }
        }
    }
}
