/*
 * Stand-in of the Unity engine (not Unity's code): Object with Unity's null for destroyed objects,
 * Instantiate with the references into the clone remapped, Destroy and DontDestroyOnLoad.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool isNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = isNull(a), bn = isNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !isNull(o);
        }

        public override bool Equals(object o)
        {
            return o is Object other ? this == other : o == null && destroyed;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object o)
        {
            if (o)
            {
                Engine.pendingDestroy.Add(o);
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : o as GameObject;
            // A child's root is marked kept in this stub, so the whole hierarchy survives the next
            // load; Unity only accepts root GameObjects or components on root GameObjects and
            // warns otherwise.
            go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return cloneOf(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return cloneOf(original, parent, false, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return cloneOf(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return cloneOf(original, parent, true, position, rotation);
        }

        static T cloneOf<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            // No null or destroyed check is made here, so a destroyed original is still copied and
            // a null one fails with a NullReferenceException; Unity throws an ArgumentException
            // for both.
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = cloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, worldStays);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    copyFields(from, pair.Value, from.GetType(), map);
                }
            }
            Engine.wake(copy);
            return original is Component ? (T)map[original] : (T)(Object)copy;
        }

        static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.addComponent(c.GetType(), false);
                }
            }
            foreach (Transform child in source.transform)
            {
                cloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields, by value, with
        /// references into the cloned hierarchy pointed at the copies.
        /// </summary>
        static void copyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && serializable(f.FieldType))
                    {
                        f.SetValue(to, copyValue(f.GetValue(from), f.FieldType, map));
                    }
                }
            }
        }

        static bool serializable(Type t)
        {
            if (t.IsArray)
            {
                return serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return serializable(t.GetGenericArguments()[0]);
            }
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsSerializable || typeof(UnityEventBase).IsAssignableFrom(t);
        }

        static object copyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is UnityEventBase)
            {
                return Activator.CreateInstance(value.GetType());
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(copyValue(array.GetValue(i), type.GetElementType(), map), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(copyValue(item, type.GetGenericArguments()[0], map));
                }
                return copy;
            }
            if (type.IsClass && type != typeof(string))
            {
                object copy = Activator.CreateInstance(type);
                copyFields(value, copy, type, map);
                return copy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
