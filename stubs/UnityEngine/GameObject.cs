// Stand-in for UnityEngine.GameObject (Unity 4): a named object in the scene with a Transform,
// components, a tag, a layer and an active state; Find/FindWithTag look among live active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        /// <summary>Set on the root of a prefab made by Host.CreatePrefab: it and its children are assets, never live.</summary>
        internal bool IsPrefabRoot;

        /// <summary>Set by DontDestroyOnLoad on a root object: scene loads keep it.</summary>
        internal bool KeptOnLoad;

        internal bool ActiveSelfFlag = true;

        private readonly Transform _transform;

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            _transform = (Transform)Activator.CreateInstance(typeof(Transform), true);
            Attach(_transform);
            Host.AllObjects.Add(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public string tag { get; set; }

        public int layer { get; set; }

        /// <summary>The object's own active flag.</summary>
        public bool activeSelf
        {
            get { return ActiveSelfFlag; }
        }

        /// <summary>Active itself and every parent active.</summary>
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; (object)t != null; t = t.ParentTransform)
                {
                    if (!t.gameObject.ActiveSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>A scene object (not a prefab asset) that is not destroyed.</summary>
        internal bool IsLive
        {
            get { return !IsDestroyed && !_transform.root.gameObject.IsPrefabRoot; }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public ParticleEmitter particleEmitter
        {
            get { return GetComponent<ParticleEmitter>(); }
        }

        #region Active state

        /// <summary>Sets the active flag of this object and of every object under it.</summary>
        public void SetActiveRecursively(bool state)
        {
            foreach (GameObject go in Host.Subtree(this))
            {
                go.ActiveSelfFlag = state;
            }
            Host.Refresh(this);
        }

        #endregion

        #region Components

        internal void Attach(Component component)
        {
            component.Owner = this;
            Components.Add(component);
            Host.AllComponents.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a new component; on a live active object it gets Awake and OnEnable at once.</summary>
        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract
                || componentType == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            Host.Refresh(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in Components)
            {
                if (type.IsInstanceOfType(component) && !component.IsDestroyed)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>The first component of the type on this object or below it (depth first), on active objects only.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (GameObject go in Host.Subtree(this))
            {
                if (go.activeInHierarchy)
                {
                    T component = go.GetComponent<T>();
                    if (component != null)
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>Every component of the type on this object and below it, skipping inactive objects unless asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> result = new List<T>();
            foreach (GameObject go in Host.Subtree(this))
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component component in go.Components)
                {
                    T match = component as T;
                    if ((object)match != null && !component.IsDestroyed)
                    {
                        result.Add(match);
                    }
                }
            }
            return result.ToArray();
        }

        #endregion

        #region SendMessage

        public void SendMessage(string methodName)
        {
            Host.SendMessage(this, methodName, false, null);
        }

        /// <summary>Calls the named method (any access level) on every component of this active object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            Host.SendMessage(this, methodName, true, value);
        }

        #endregion

        #region Find

        /// <summary>
        /// The first live active object with the name; a name with '/' is a path of names down the
        /// hierarchy (a leading '/' anchors it at a root object).
        /// </summary>
        public static GameObject Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            bool anchored = name.StartsWith("/", StringComparison.Ordinal);
            string[] parts = (anchored ? name.Substring(1) : name).Split('/');
            foreach (GameObject go in Host.AllObjects.ToArray())
            {
                if (go.IsDestroyed || !go.IsLive || !go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                bool matches = true;
                for (int i = parts.Length - 2; i >= 0 && matches; i--)
                {
                    t = t.ParentTransform;
                    matches = (object)t != null && t.gameObject.name == parts[i];
                }
                if (matches && (!anchored || (object)t.ParentTransform == null))
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>The first live active object with the tag.</summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Host.AllObjects.ToArray())
            {
                if (!go.IsDestroyed && go.IsLive && go.activeInHierarchy && go.tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        #endregion
    }
}
