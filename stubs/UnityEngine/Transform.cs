// Stand-in for the Unity engine's Transform: position and rotation in a parent chain (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Child(index) throws the list's ArgumentOutOfRangeException here for a bad index, while Unity
    /// throws a UnityException.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return this.parentTransform; }
            set { this.SetParent(value); }
        }

        public int childCount
        {
            get { return this.children.Count; }
        }

        public Transform GetChild(int index)
        {
            return this.children[index];
        }

        public Vector3 position
        {
            get { return this.parentTransform == null ? this.localPosition : this.parentTransform.rotation * this.localPosition + this.parentTransform.position; }
            set { this.localPosition = this.parentTransform == null ? value : Quaternion.Inverse(this.parentTransform.rotation) * (value - this.parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return this.parentTransform == null ? this.localRotation : this.parentTransform.rotation * this.localRotation; }
            set { this.localRotation = this.parentTransform == null ? value : Quaternion.Inverse(this.parentTransform.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return this.rotation * Vector3.forward; }
        }

        // Turns in local space.
        public void Rotate(Vector3 eulers)
        {
            this.localRotation = this.localRotation * Quaternion.Euler(eulers);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - this.position;
            if (dir.sqrMagnitude > 1e-10f)
            {
                this.rotation = Quaternion.LookRotation(dir);
            }
        }

        public void LookAt(Transform target)
        {
            this.LookAt(target.position);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return this.rotation * direction;
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 pos = this.position;
            Quaternion rot = this.rotation;
            if (this.parentTransform != null)
            {
                this.parentTransform.children.Remove(this);
            }
            this.parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                this.position = pos;
                this.rotation = rot;
            }
        }

        /// <summary>
        /// With no parent this stub leaves the order alone, whereas Unity moves a root object to
        /// the top of the scene's root objects.
        /// </summary>
        public void SetAsFirstSibling()
        {
            if (this.parentTransform != null)
            {
                this.parentTransform.children.Remove(this);
                this.parentTransform.children.Insert(0, this);
            }
        }
    }
}
