// Stand-in for UnityEngine.Transform (Unity 4): position, rotation and scale of a GameObject,
// local to its parent (world = parent's TRS applied to the local TRS), and the parent/child
// hierarchy. Enumerating a Transform yields its children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform ParentTransform;
        internal readonly List<Transform> Children = new List<Transform>();

        private Vector3 _localPosition = Vector3.zero;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        protected Transform()
        {
        }

        #region Hierarchy

        /// <summary>Setting it keeps the world position, rotation and (as far as it can) scale.</summary>
        public Transform parent
        {
            get { return ParentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.ParentTransform != null)
                {
                    t = t.ParentTransform;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        private void SetParent(Transform value)
        {
            if ((object)value == (object)ParentTransform)
            {
                return;
            }
            for (Transform t = value; (object)t != null; t = t.ParentTransform)
            {
                if ((object)t == (object)this)
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            SetLocal(value, _localPosition, _localRotation, _localScale);
            position = worldPosition;
            rotation = worldRotation;
            Vector3 parentScale = (object)value != null ? value.lossyScale : Vector3.one;
            _localScale = new Vector3(
                parentScale.x != 0f ? worldScale.x / parentScale.x : _localScale.x,
                parentScale.y != 0f ? worldScale.y / parentScale.y : _localScale.y,
                parentScale.z != 0f ? worldScale.z / parentScale.z : _localScale.z);
            // Moving under another parent may change whether the object is active or live.
            Host.Refresh(gameObject);
        }

        /// <summary>Puts the transform under the parent with the given local values, as they are.</summary>
        internal void SetLocal(Transform newParent, Vector3 localPos, Quaternion localRot, Vector3 localScl)
        {
            if ((object)ParentTransform != null)
            {
                ParentTransform.Children.Remove(this);
            }
            ParentTransform = newParent;
            if ((object)newParent != null)
            {
                newParent.Children.Add(this);
            }
            _localPosition = localPos;
            _localRotation = localRot;
            _localScale = localScl;
        }

        /// <summary>The direct child with the name; a name with '/' is a path of child names.</summary>
        public Transform Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.Children)
                {
                    if (!child.IsDestroyed && child.gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if ((object)next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        /// <summary>Same as Find.</summary>
        public Transform FindChild(string name)
        {
            return Find(name);
        }

        /// <summary>Yields the direct children by index, as Unity does.</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Children.Count; i++)
            {
                yield return Children[i];
            }
        }

        #endregion

        #region Position, rotation, scale

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return (object)ParentTransform != null ? ParentTransform.TransformPoint(_localPosition) : _localPosition; }
            set { _localPosition = (object)ParentTransform != null ? ParentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return (object)ParentTransform != null ? ParentTransform.rotation * _localRotation : _localRotation; }
            set { _localRotation = (object)ParentTransform != null ? Quaternion.Inverse(ParentTransform.rotation) * value : value; }
        }

        /// <summary>World rotation as Euler angles in degrees.</summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>Rotation relative to the parent as Euler angles in degrees.</summary>
        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        /// <summary>The world scale, taken as the product of the local scales.</summary>
        public Vector3 lossyScale
        {
            get { return (object)ParentTransform != null ? Vector3.Scale(ParentTransform.lossyScale, _localScale) : _localScale; }
        }

        /// <summary>The blue (z) axis in world space.</summary>
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        /// <summary>The green (y) axis in world space.</summary>
        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = _localRotation * Vector3.Scale(_localScale, point) + _localPosition;
            return (object)ParentTransform != null ? ParentTransform.TransformPoint(p) : p;
        }

        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            if ((object)ParentTransform != null)
            {
                point = ParentTransform.InverseTransformPoint(point);
            }
            Vector3 p = Quaternion.Inverse(_localRotation) * (point - _localPosition);
            return new Vector3(
                _localScale.x != 0f ? p.x / _localScale.x : 0f,
                _localScale.y != 0f ? p.y / _localScale.y : 0f,
                _localScale.z != 0f ? p.z / _localScale.z : 0f);
        }

        #endregion

        #region Movement

        /// <summary>Moves by the translation given in the transform's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        /// <summary>Turns by the Euler angles (degrees) around the transform's own axes.</summary>
        public void Rotate(Vector3 eulerAngles)
        {
            _localRotation = _localRotation * Quaternion.Euler(eulerAngles);
        }

        /// <summary>
        /// The Unity 4 obsolete form: turns around the world-space axis through the transform's own
        /// position by angle in radians.
        /// </summary>
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
        }

        /// <summary>Turns so that forward points at the target, with up towards the world's up.</summary>
        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
            {
                rotation = Quaternion.LookRotation(direction, Vector3.up);
            }
        }

        #endregion
    }
}
