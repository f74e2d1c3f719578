// Stand-in for UnityEngine.Component (Unity 4): a part attached to a GameObject; its name is the
// GameObject's. Also holds the engine's record of which messages (Awake, OnEnable, Start) it has had.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject Owner;

        /// <summary>Awake has been called.</summary>
        internal bool Awoken;

        /// <summary>OnEnable has been called and OnDisable not since: the component gets messages.</summary>
        internal bool Running;

        /// <summary>Start has been called.</summary>
        internal bool Started;

        public GameObject gameObject
        {
            get { return Owner; }
        }

        public Transform transform
        {
            get { return (object)Owner != null ? Owner.transform : null; }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        internal override string GetName()
        {
            return (object)Owner != null ? Owner.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if ((object)Owner != null)
            {
                Owner.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return Owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return Owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Owner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return Owner.GetComponentsInChildren<T>(includeInactive);
        }
    }
}
