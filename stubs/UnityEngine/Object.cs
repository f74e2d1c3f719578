// Stand-in for UnityEngine.Object (Unity 4): base of everything the engine owns. Gives Unity's
// "fake null" (a destroyed object compares == null and converts to false), deferred Destroy,
// DontDestroyOnLoad, FindObjectsOfType and Instantiate, which clones a whole hierarchy the way
// Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        /// <summary>True once the engine has destroyed the object; from then on it compares == null.</summary>
        internal bool IsDestroyed;

        public Object()
        {
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value;
        }

        #region Destroy, DontDestroyOnLoad, Find

        /// <summary>
        /// Destroys a GameObject (with its children), a component or an asset at the end of the
        /// current frame: OnDisable, then OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj == null)
            {
                return;
            }
            Host.QueueDestroy(obj);
        }

        /// <summary>Keeps the root object of the target's hierarchy when another scene is loaded.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component component = target as Component;
            if (component != null)
            {
                go = component.gameObject;
            }
            if ((object)go == null)
            {
                return;
            }
            go.transform.root.gameObject.KeptOnLoad = true;
        }

        /// <summary>Every live, active object of the type (a component type or GameObject), in creation order.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.FindObjectsOfType(type).ToArray();
        }

        #endregion

        #region Instantiate

        /// <summary>
        /// Clones the object. A GameObject (or a component, which clones its GameObject and returns
        /// the matching component) is cloned with its whole hierarchy; the clone is a live scene
        /// object, named with "(Clone)", whose active components get Awake and OnEnable before this
        /// returns.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            return Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        /// <summary>As Instantiate(original), placing the clone at the world position and rotation.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        private static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Component component = original as Component;
            GameObject go = component != null ? component.gameObject : original as GameObject;
            if ((object)go == null)
            {
                // An asset (texture, material...): a plain copy of its fields.
                Object copy = (Object)original.MemberwiseClone();
                copy.IsDestroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject clone;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Host.BeginDefer();
            try
            {
                List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
                clone = CloneNode(go, null, map, pairs);
                clone.name = go.name + "(Clone)";
                Transform source = go.transform;
                Transform target = clone.transform;
                target.position = place ? position : source.position;
                target.rotation = place ? rotation : source.rotation;
                target.localScale = source.localScale;
                foreach (KeyValuePair<Component, Component> pair in pairs)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
                Host.Refresh(clone);
            }
            finally
            {
                // Leaving the deferral wakes the clone (Awake, OnEnable), unless a scene build is running.
                Host.EndDefer();
            }
            if (component != null)
            {
                object match;
                return map.TryGetValue(component, out match) ? (Object)match : null;
            }
            return clone;
        }

        private static GameObject CloneNode(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject target = new GameObject(source.name);
            target.tag = source.tag;
            target.layer = source.layer;
            target.ActiveSelfFlag = source.activeSelf;
            map[source] = target;
            map[source.transform] = target.transform;
            target.transform.SetLocal(parent, source.transform.localPosition, source.transform.localRotation, source.transform.localScale);

            foreach (Component sourceComponent in source.Components.ToArray())
            {
                if (sourceComponent is Transform || sourceComponent.IsDestroyed)
                {
                    continue;
                }
                Component targetComponent = (Component)Activator.CreateInstance(sourceComponent.GetType(), true);
                Behaviour sourceBehaviour = sourceComponent as Behaviour;
                if (sourceBehaviour != null)
                {
                    ((Behaviour)targetComponent).EnabledFlag = sourceBehaviour.enabled;
                }
                target.Attach(targetComponent);
                map[sourceComponent] = targetComponent;
                pairs.Add(new KeyValuePair<Component, Component>(sourceComponent, targetComponent));
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CloneNode(source.transform.GetChild(i).gameObject, target.transform, map, pairs);
            }
            return target;
        }

        /// <summary>
        /// Copies what Unity serializes: for scripts their public and [SerializeField] fields, for
        /// the engine's own components (namespace UnityEngine) all their fields.
        /// </summary>
        private static void CopyFields(Component source, Component target, Dictionary<object, object> map)
        {
            Type type = source.GetType();
            bool builtIn = type.Namespace == "UnityEngine" && type.Assembly == typeof(Object).Assembly;
            for (Type current = type; current != null && !IsEngineBase(current); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(field, builtIn))
                    {
                        continue;
                    }
                    object copy;
                    if (TryCopyValue(field.GetValue(source), field.FieldType, map, 0, out copy))
                    {
                        field.SetValue(target, copy);
                    }
                }
            }
        }

        private static bool IsEngineBase(Type type)
        {
            return type == typeof(MonoBehaviour) || type == typeof(Behaviour) || type == typeof(Component)
                || type == typeof(Object) || type == typeof(object);
        }

#pragma warning disable SYSLIB0050 // the [NonSerialized] and [Serializable] flags are what Unity reads
        private static bool IsSerialized(FieldInfo field, bool allFields)
        {
            if (field.IsLiteral || field.IsInitOnly || field.IsNotSerialized)
            {
                return false;
            }
            return allFields || field.IsPublic || field.IsDefined(typeof(SerializeField), true);
        }

        /// <summary>
        /// Copies one value of a Unity-serializable kind. Unity objects are remapped to their clones
        /// when they lie inside the cloned hierarchy; arrays, lists and [Serializable] classes are
        /// copied by value; other kinds are not serialized (false: the field keeps its default).
        /// </summary>
        private static bool TryCopyValue(object value, Type type, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = null;
            if (typeof(Object).IsAssignableFrom(type))
            {
                object mapped;
                copy = value != null && map.TryGetValue(value, out mapped) ? mapped : value;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
            {
                copy = value;
                return true;
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                if (type.GetArrayRank() != 1 || !IsElementKind(elementType))
                {
                    return false;
                }
                if (value == null)
                {
                    return true;
                }
                Array source = (Array)value;
                Array array = Array.CreateInstance(elementType, source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object item;
                    TryCopyValue(source.GetValue(i), elementType, map, depth, out item);
                    array.SetValue(item, i);
                }
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elementType = type.GetGenericArguments()[0];
                if (!IsElementKind(elementType))
                {
                    return false;
                }
                if (value == null)
                {
                    return true;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object item;
                    TryCopyValue(element, elementType, map, depth, out item);
                    list.Add(item);
                }
                copy = list;
                return true;
            }
            if (IsSerializableClass(type))
            {
                // Unity stops serializing nested classes after 7 levels.
                if (value == null || depth > 7)
                {
                    return value == null;
                }
                object instance;
                try
                {
                    instance = Activator.CreateInstance(type, true);
                }
                catch (MissingMethodException)
                {
                    return false;
                }
                for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
                {
                    foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object fieldCopy;
                        if (IsSerialized(field, false) && TryCopyValue(field.GetValue(value), field.FieldType, map, depth + 1, out fieldCopy))
                        {
                            field.SetValue(instance, fieldCopy);
                        }
                    }
                }
                copy = instance;
                return true;
            }
            return false;
        }

        /// <summary>Kinds an array or List may hold: anything serializable but another collection.</summary>
        private static bool IsElementKind(Type type)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                return false;
            }
            return typeof(Object).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string)
                || type.IsValueType || IsSerializableClass(type);
        }

        /// <summary>A [Serializable] class of the game's own (not a .NET library type, not generic).</summary>
        private static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsGenericType
                && (type.Attributes & TypeAttributes.Serializable) != 0
                && !typeof(Delegate).IsAssignableFrom(type)
                && type.Assembly != typeof(object).Assembly
                && (type.Namespace == null || !type.Namespace.StartsWith("System", StringComparison.Ordinal));
        }
#pragma warning restore SYSLIB0050

        #endregion

        #region Fake null

        private static bool CompareObjects(Object x, Object y)
        {
            bool xNull = (object)x == null;
            bool yNull = (object)y == null;
            if (xNull && yNull)
            {
                return true;
            }
            if (yNull)
            {
                return x.IsDestroyed;
            }
            if (xNull)
            {
                return y.IsDestroyed;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareObjects(x, y);
        }

        /// <summary>True when the object exists and has not been destroyed.</summary>
        public static implicit operator bool(Object exists)
        {
            return !CompareObjects(exists, null);
        }

        public override bool Equals(object other)
        {
            Object otherObject = other as Object;
            if (otherObject == null && other != null && !(other is Object))
            {
                return false;
            }
            return CompareObjects(this, otherObject);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }
}
