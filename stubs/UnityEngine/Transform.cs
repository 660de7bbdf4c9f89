// Stands in for UnityEngine.Transform and UnityEngine.RectTransform: the parent/child tree and positions
// (no rotation or scale is applied to positions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] private Transform _parent;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
            SceneGraph.ActiveChanged(gameObject);
        }

        /// <summary>
        /// A root always reports 0 here, while Unity gives its place among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() { return _parent == null ? 0 : _parent.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            // Roots are left where they are, whereas Unity reorders them among the scene's roots.
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Max(0, Math.Min(index, _parent.children.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public Vector3 InverseTransformPoint(Vector3 position) { return position - this.position; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
