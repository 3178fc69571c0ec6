// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return this.objectName; }
            set { this.objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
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
            return !(o is null) && !o.destroyed;
        }

        /// <summary>
        /// Destruction happens at once here: OnDisable and OnDestroy run inside this call, and the
        /// object compares equal to null right after it. Unity delays the destruction until after
        /// the current frame's Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.DestroyHierarchy();
            }
            else if (obj is Component c && !c.destroyed)
            {
                // A Transform reaches this branch too and is removed from its object like any
                // other component. Unity refuses to destroy a Transform and logs an error.
                if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
                {
                    Host.Send(b, "OnDisable");
                }
                Host.StopCoroutines(c);
                if (c is Behaviour woken && woken.awoken)
                {
                    Host.Send(woken, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj != null)
            {
                obj.destroyed = true;
            }
        }

        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = original.CloneInto(map, null);
            foreach (Object o in map.Values)
            {
                if (o is Component c)
                {
                    Host.RemapFields(c, map);
                }
            }
            if (clone.activeInHierarchy)
            {
                clone.Activate();
            }
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T t)
                {
                    return t;
                }
                foreach (Component c in go.components)
                {
                    if (c is T found)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && this == null;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public string tag = "Untagged";
        public int layer;
        public bool isStatic;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            this.transform = new Transform();
            this.transform.gameObject = this;
            this.components.Add(this.transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return this.active; }
        }

        public bool activeInHierarchy
        {
            get { return this.active && !this.destroyed && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (this.active == value)
            {
                return;
            }
            bool wasActive = this.activeInHierarchy;
            if (!value && wasActive)
            {
                this.Deactivate();
            }
            this.active = value;
            if (value && this.activeInHierarchy)
            {
                this.Activate();
            }
        }

        // Awake (once) and OnEnable for every component of this object and its active children.
        internal void Activate()
        {
            foreach (Component c in this.components.ToArray())
            {
                if (c is Behaviour b && !b.destroyed)
                {
                    b.Wake();
                }
            }
            foreach (Transform child in this.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Activate();
                }
            }
        }

        private void Deactivate()
        {
            foreach (Transform child in this.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Deactivate();
                }
            }
            foreach (Component c in this.components.ToArray())
            {
                Host.StopCoroutines(c);
                if (c is Behaviour b && b.enabled && b.awoken)
                {
                    Host.Send(b, "OnDisable");
                }
            }
        }

        internal void DestroyHierarchy()
        {
            if (this.destroyed)
            {
                return;
            }
            if (this.activeInHierarchy)
            {
                this.Deactivate();
            }
            foreach (Transform child in this.transform.children.ToArray())
            {
                child.gameObject.DestroyHierarchy();
            }
            if (this.transform.parentTransform != null)
            {
                this.transform.parentTransform.children.Remove(this.transform);
            }
            foreach (Component c in this.components)
            {
                if (c is Behaviour b && b.awoken)
                {
                    Host.Send(b, "OnDestroy");
                }
                c.destroyed = true;
            }
            this.destroyed = true;
            Host.objects.Remove(this);
        }

        internal GameObject CloneInto(Dictionary<Object, Object> map, Transform parent)
        {
            var clone = new GameObject(parent == null ? this.name + "(Clone)" : this.name);
            clone.tag = this.tag;
            clone.layer = this.layer;
            clone.active = this.active;
            map[this] = clone;
            map[this.transform] = clone.transform;
            clone.transform.localPosition = this.transform.localPosition;
            clone.transform.localRotation = this.transform.localRotation;
            if (parent != null)
            {
                clone.transform.parentTransform = parent;
                parent.children.Add(clone.transform);
            }
            foreach (Component c in this.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = c.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in this.transform.children)
            {
                child.gameObject.CloneInto(map, clone.transform);
            }
            return clone;
        }

        public T AddComponent<T>() where T : Component
        {
            foreach (RequireComponent req in typeof(T).GetCustomAttributes<RequireComponent>(true))
            {
                if (this.GetComponent(req.type) == null)
                {
                    this.AddComponent(req.type);
                }
            }
            return (T)this.AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            this.components.Add(c);
            if (this.activeInHierarchy && c is Behaviour b)
            {
                b.Wake();
            }
            return c;
        }

        private Component GetComponent(Type type)
        {
            foreach (Component c in this.components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in this.components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!this.activeInHierarchy)
            {
                return default(T);
            }
            T found = this.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in this.transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// A tag that is not defined simply gives false here, whereas Unity logs an error for it.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SendMessage(string methodName)
        {
            this.SendMessage(methodName, null);
        }

        // Calls the method on every component that has it; an argument picks the overload that
        // takes it.
        public void SendMessage(string methodName, object value)
        {
            if (!this.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in this.components.ToArray())
            {
                if (c is Behaviour b && !c.destroyed)
                {
                    Host.Send(b, methodName, value);
                }
            }
        }

        /// <summary>
        /// A tag that no object uses gives an empty array here, whereas Unity throws a
        /// UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public string tag
        {
            get { return this.gameObject.tag; }
            set { this.gameObject.tag = value; }
        }

        public override string name
        {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return this.gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return this.gameObject.GetComponentInChildren<T>();
        }

        internal virtual Component Copy()
        {
            var copy = (Component)this.MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return this.isEnabled; }
            set
            {
                if (this.isEnabled == value)
                {
                    return;
                }
                this.isEnabled = value;
                if (this.awoken && this.gameObject.activeInHierarchy)
                {
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal void Wake()
        {
            if (!this.awoken)
            {
                this.awoken = true;
                Host.Send(this, "Awake");
            }
            if (this.isEnabled && !this.destroyed && this.gameObject.activeInHierarchy)
            {
                Host.Send(this, "OnEnable");
            }
        }

        internal override Component Copy()
        {
            var copy = (Behaviour)base.Copy();
            copy.awoken = false;
            copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = Host.FindMethod(this.GetType(), methodName, 0);
            return Host.StartCoroutine(this, (IEnumerator)method.Invoke(this, null));
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutines(this);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal double resumeAt;
        internal bool endOfFrame;
        internal Coroutine waitingFor;
        internal bool nested;

        internal void Stop()
        {
            this.done = true;
            if (this.waitingFor != null && this.waitingFor.nested)
            {
                this.waitingFor.Stop();
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
