// Stand-in for the Unity engine's API: Object (null semantics, Destroy, Instantiate) and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed, dontDestroy;
        string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // A destroyed Object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o == null ? IsNull(this) : o is Object && this == (Object)o; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.pendingDestroy.Add(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            var c = obj as Component;
            if (c != null) c.gameObject.dontDestroy = true; else if (!IsNull(obj)) obj.dontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var g in Engine.objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) return g;
                var c = g.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        // Deep clone of a GameObject hierarchy: components with all their fields; references into the hierarchy
        // are remapped to the clones; lists, arrays and [Serializable] game classes are copied, not shared.
        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var comp = original as Component;
            var src = comp != null ? comp.gameObject : original as GameObject;
            if (src == null)
            {
                // Objects other than GameObjects and components are copied shallowly here, so
                // their lists and arrays stay shared with the original; Unity's Instantiate copies
                // serialized fields through serialization instead.
                var copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId; copy.dontDestroy = false; copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var created = new List<GameObject>();
            var root = CloneTree(src, null, map, created);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = position ?? src.transform.position;
            root.transform.localRotation = rotation ?? src.transform.rotation;
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                // Unity does not serialize dictionaries (a Hashtable, say): the clone keeps its own, as its initializer made it.
                foreach (var f in Fields(pair.Key.GetType()))
                    if (!(f.GetValue(pair.Key) is IDictionary)) f.SetValue(pair.Value, CloneValue(f.GetValue(pair.Key), map));
            }
            Engine.Introduce(created);
            return comp != null ? (Object)map[comp] : root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> created)
        {
            var g = new GameObject(src.name);
            g.tag = src.tag;
            g.activeFlag = src.activeFlag;
            created.Add(g);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(cc);
                map[c] = cc;
            }
            g.transform.CopyLocal(src.transform);
            if (parent != null) g.transform.Link(parent);
            foreach (var child in src.transform.children) CloneTree(child.gameObject, g.transform, map, created);
            return g;
        }

        static object CloneValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            var t = v.GetType();
            if (v is Object || t.IsValueType || v is string || v is Delegate) return v;
            var arr = v as Array;
            if (arr != null)
            {
                if (arr.Rank != 1) return v;
                var a = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = a;
                for (int i = 0; i < arr.Length; i++) a.SetValue(CloneValue(arr.GetValue(i), map), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (var e in (IList)v) l.Add(CloneValue(e, map));
                return l;
            }
            if (((int)t.Attributes & 0x2000) != 0 &&  // TypeAttributes.Serializable
                !(t.FullName ?? "").StartsWith("System."))
            {
                var o = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = o;
                for (var c = t; c != null && c != typeof(object); c = c.BaseType)
                    foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(o, CloneValue(f.GetValue(v), map));
                return o;
            }
            return v;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Fields of the component's classes below Component, leaving out the engine's own bookkeeping.
        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> list;
            if (fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            // Private fields without SerializeField and fields marked NonSerialized are copied
            // too, whereas Unity's Instantiate carries over only serialized fields and leaves the
            // rest as the new instance's initializers made them.
            for (var c = type; c != typeof(Component); c = c.BaseType)
                if (c != typeof(MonoBehaviour))
                    list.AddRange(c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fieldCache[type] = list;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only the one-type constructor is given here; Unity's RequireComponent also takes two or
        /// three types, kept in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The menu name is dropped here; Unity's AddComponentMenu keeps it and also has an overload
    /// taking a menu order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
