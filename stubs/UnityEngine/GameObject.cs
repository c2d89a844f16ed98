/*
 * Stand-in of the Unity engine (not Unity's code): GameObject, Component, Behaviour and
 * MonoBehaviour with Unity's lifecycle, coroutines, Invoke and SendMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        internal bool asset;
        readonly Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Each new object gets a RectTransform in this stub, so the casts to RectTransform
            // made elsewhere always work; in Unity a new GameObject gets a plain Transform unless
            // a RectTransform is asked for.
            ownTransform = new RectTransform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// In the loaded scene: not destroyed and not part of an asset such as a prefab.
        /// </summary>
        internal bool inScene
        {
            get { return !destroyed && !transform.root.gameObject.asset; }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.wake(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)addComponent(typeof(T), true);
        }

        internal Component addComponent(Type type, bool wake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.register(c);
            if (wake)
            {
                Engine.wake(this);
            }
            return c;
        }

        /// <summary>
        /// Finds an active object in the scene by name, or by a path of names a/b.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Slashes at the ends are trimmed, so the first name is looked for at any depth among
            // active objects; in Unity a leading slash ties that first name to a root object.
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.roots())
            {
                Transform found = findActive(go.transform, parts[0]);
                for (int i = 1; found != null && i < parts.Length; i++)
                {
                    found = found.Cast<Transform>().FirstOrDefault(t => t.name == parts[i] && t.gameObject.activeInHierarchy);
                }
                if (found != null)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        static Transform findActive(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return null;
            }
            if (t.name == name)
            {
                return t;
            }
            foreach (Transform child in t)
            {
                Transform found = findActive(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToList())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    MethodInfo m = Engine.method(c.GetType(), methodName, value == null ? 0 : 1) ?? Engine.method(c.GetType(), methodName, 0);
                    if (m != null)
                    {
                        received = true;
                        object[] args = m.GetParameters().Length == 0 ? null : new object[] { convert(value, m.GetParameters()[0].ParameterType) };
                        Engine.call(() => m.Invoke(c, args));
                    }
                }
            }
            if (!received)
            {
                Engine.Print("error: SendMessage " + methodName + " has no receiver");
            }
        }

        static object convert(object value, Type type)
        {
            return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            owner.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy && gameObject.inScene; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            co.step();
            if (!co.done)
            {
                Engine.coroutines.Add(co);
            }
            return co;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () =>
            {
                if (!destroyed)
                {
                    Engine.method(GetType(), methodName, 0).Invoke(this, null);
                }
            }));
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal bool done;
        internal int startFrame;
        object waitFor;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            routines.Push(routine);
            startFrame = Engine.frame;
        }

        internal bool ready
        {
            get
            {
                if (waitFor is WaitForSeconds)
                {
                    return Time.time >= resumeAt - 0.0001f;
                }
                return !(waitFor is Coroutine co) || co.done;
            }
        }

        /// <summary>
        /// Runs the routine to its next yield: null waits a frame, WaitForSeconds scaled time, a
        /// Coroutine its end; a yielded IEnumerator runs inside this one.
        /// </summary>
        internal void step()
        {
            try
            {
                while (routines.Count > 0)
                {
                    IEnumerator top = routines.Peek();
                    if (!top.MoveNext())
                    {
                        routines.Pop();
                        continue;
                    }
                    waitFor = top.Current;
                    if (waitFor is IEnumerator inner)
                    {
                        routines.Push(inner);
                        continue;
                    }
                    if (waitFor is WaitForSeconds w)
                    {
                        resumeAt = Time.time + w.seconds;
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                Engine.report(e);
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
