// Stand-in for Unity: a 2D transform, where children follow their parent's position and rotation.
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        private Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                if (parentTransform == null) { Engine.roots.Remove(gameObject); } else { parentTransform.children.Remove(this); }
                parentTransform = value;
                if (value == null) { Engine.roots.Add(gameObject); } else { value.children.Add(this); }
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        public Vector3 position {
            // Position ignores scale in this stub, unlike Unity, where a parent's scale also
            // scales the child's offset.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Rotate(float xAngle, float yAngle, float zAngle) {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }
}
