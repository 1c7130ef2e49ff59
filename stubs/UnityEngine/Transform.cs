// Stand-in for UnityEngine.Transform: hierarchy, position and scale (rotation is kept, not applied).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                localPosition = Divide(value - parentTransform.position, parentTransform.lossyScale, localPosition);
            }
        }

        static Vector3 Divide(Vector3 a, Vector3 b, Vector3 fallback)
        {
            return new Vector3(b.x == 0 ? fallback.x : a.x / b.x, b.y == 0 ? fallback.y : a.y / b.y, b.z == 0 ? fallback.z : a.z / b.z);
        }

        /// <summary>
        /// Moves this under a new parent keeping its world position and scale, as Unity does.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = worldPosition;
            localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale, localScale);
            // Only becoming active is acted on, so moving under an inactive parent sends nothing
            // here, while Unity would disable the object's scripts.
            if (!wasActive && gameObject.activeInHierarchy) Engine.Activate(gameObject);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsLastSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        /// <summary>
        /// Finds a descendant by a path of child names separated by '/'.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }
    }
}
