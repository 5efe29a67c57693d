// Stand-in for the Unity engine (not Unity): Transform and RectTransform, a parent/child tree of
// local poses from which the world pose is worked out.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 localPosition_;
        Quaternion localRotation_ = Quaternion.identity;
        Vector3 localScale_ = Vector3.one;
        [NonSerialized] Transform parent_;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPosition_; set => localPosition_ = value; }
        public Quaternion localRotation { get => localRotation_; set => localRotation_ = value; }
        public Vector3 localScale { get => localScale_; set => localScale_ = value; }
        public Vector3 localEulerAngles { get => localRotation_.eulerAngles; set => localRotation_ = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_);
            set => localPosition_ = parent_ == null ? value : parent_.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent_ == null ? localRotation_ : parent_.rotation * localRotation_;
            set => localRotation_ = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 lossyScale => parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_);

        /// <summary>Setting it keeps the world pose, as Unity does.</summary>
        public Transform parent { get => parent_; set => SetParent(value, true); }

        public Transform root => parent_ == null ? this : parent_.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        internal void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parent_?.children.Remove(this);
            parent_ = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.gameObject.prefab)
                    Host.MarkPrefab(gameObject);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale_ = newParent == null ? scale : Vector3.Scale(scale, Vector3.Inverse(newParent.lossyScale));
            }
            Host.Refresh(gameObject);
        }

        Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition_ + localRotation_ * Vector3.Scale(localScale_, p);
            return parent_ == null ? inParent : parent_.TransformPoint(inParent);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parent_ == null ? p : parent_.InverseTransformPoint(p);
            return Vector3.Scale(Quaternion.Inverse(localRotation_) * (inParent - localPosition_), Vector3.Inverse(localScale_));
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction != Vector3.zero)
                rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        public void LookAt(Transform target) => LookAt(target.position);

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation_ = localRotation_ * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    /// <summary>
    /// RectTransform adds nothing to Transform in this stub, unlike Unity's, which also carries
    /// anchors, a pivot and a size rectangle for UI layout.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
