// Stand-in for the Unity engine's API: GameObject, Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true, isAsset;
        string m_Tag = "Untagged";
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.prefabDepth > 0;
            Attach(new Transform());
            if (!isAsset) Engine.objects.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Transform) m_Transform = (Transform)c;
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored and compared here. Unity throws when tag is set to a name not
        /// defined in the tag manager, and CompareTag logs an error for such a name.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        // Unity 4: active reads activeInHierarchy and writes SetActive.
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                for (var t = m_Transform; (object)t != null; t = t.parentT) if (!t.go.activeFlag) return false;
                return true;
            }
        }
        public void SetActive(bool value) { activeFlag = value; if (value) Engine.AwakeTree(this); }
        public void SetActiveRecursively(bool state)
        {
            SetFlags(m_Transform, state);
            if (state) Engine.AwakeTree(this);
        }
        static void SetFlags(Transform t, bool state) { t.go.activeFlag = state; foreach (var c in t.children) SetFlags(c, state); }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            foreach (var g in Engine.objects)
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                var t = g.m_Transform.parentT;
                int i = parts.Length - 2;
                for (; i >= (rooted ? 1 : 0) && (object)t != null && t.name == parts[i]; i--) t = t.parentT;
                if (i < (rooted ? 1 : 0) && (!rooted || (object)t == null)) return g;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in Engine.objects) if (!g.destroyed && g.m_Tag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var g in Engine.objects) if (!g.destroyed && g.m_Tag == tag && g.activeInHierarchy) list.Add(g);
            return list.ToArray();
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent<T>();
            if (c != null) return c;
            foreach (var t in m_Transform.children)
            {
                c = t.go.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var list = new List<T>();
            Collect(m_Transform, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, List<T> list) where T : Component
        {
            if (!t.go.activeInHierarchy) return;
            foreach (var c in t.go.components) if (!c.destroyed && c is T) list.Add((T)c);
            foreach (var child in t.children) Collect(child, list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className)
        {
            var type = Engine.FindType(className);
            if (type != null) return AddComponent(type);
            Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
            return null;
        }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (rc.m_Type0 != null && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, options); }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Collider collider { get { return go.collider; } }
        public Renderer renderer { get { return go.renderer; } }
        public Camera camera { get { return go.camera; } }
        public AudioSource audio { get { return go.audio; } }
        public GUIText guiText { get { return go.guiText; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        /// <summary>
        /// Setting enabled only stores the flag here. In Unity, turning a MonoBehaviour on or off
        /// also calls its OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { CancelInvoke(null); }
        public void CancelInvoke(string methodName)
        {
            foreach (var i in Engine.invokes) if (ReferenceEquals(i.owner, this) && (methodName == null || i.name == methodName)) i.dead = true;
        }
        public bool IsInvoking(string methodName)
        {
            foreach (var i in Engine.invokes) if (!i.dead && ReferenceEquals(i.owner, this) && i.name == methodName) return true;
            return false;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value != null ? 1 : 0) ?? Engine.FindMethod(GetType(), methodName, value != null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var routine = Engine.Call(this, m, value) as IEnumerator;
            return routine != null ? StartCoroutine(routine) : null;
        }
        public void StopAllCoroutines()
        {
            foreach (var r in Engine.coroutines) if (ReferenceEquals(r.owner, this)) r.done = true;
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
        Quaternion m_LocalRotation = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        // World position = parent's world position + parent's lossy scale * local position (rotation ignored).
        public Vector3 position
        {
            get { return (object)parentT == null ? m_LocalPosition : parentT.position + Vector3.Scale(parentT.lossyScale, m_LocalPosition); }
            set { m_LocalPosition = (object)parentT == null ? value : Divide(value - parentT.position, parentT.lossyScale); }
        }
        public Quaternion rotation
        {
            get { return (object)parentT == null ? m_LocalRotation : parentT.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        /// <summary>
        /// Multiplies the scales axis by axis and ignores every rotation, so under a rotated parent
        /// this can differ from Unity's lossyScale, which accounts for rotation.
        /// </summary>
        public Vector3 lossyScale { get { return (object)parentT == null ? m_LocalScale : Vector3.Scale(parentT.lossyScale, m_LocalScale); } }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        // Setting the parent keeps the world position, rotation and scale, like the engine's default.
        public Transform parent
        {
            get { return parentT; }
            set
            {
                if ((object)value == parentT) return;
                for (var a = value; (object)a != null; a = a.parentT) if (ReferenceEquals(a, this)) return;
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                Link(value);
                position = p;
                rotation = r;
                m_LocalScale = (object)value == null ? s : Divide(s, value.lossyScale);
            }
        }
        internal void Link(Transform p)
        {
            if ((object)parentT != null) parentT.children.RemoveAll(c => ReferenceEquals(c, this));
            parentT = p;
            if ((object)p != null) p.children.Add(this);
        }
        internal void CopyLocal(Transform t)
        {
            m_LocalPosition = t.m_LocalPosition; m_LocalRotation = t.m_LocalRotation; m_LocalScale = t.m_LocalScale;
        }

        public Transform root { get { var t = this; while ((object)t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        public Transform FindChild(string name) { return Find(name); }
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if ((object)t == null) return null;
            }
            return t;
        }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
    }
}
