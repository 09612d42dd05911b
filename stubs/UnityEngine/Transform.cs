// Stand-in for the game engine's Transform: the parent/child tree with positions (rotation kept, not applied).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parent_;
        internal readonly List<Transform> Children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        internal void CopyLocal(Transform t) { localPosition = t.localPosition; localScale = t.localScale; localRotation = t.localRotation; }

        public Transform parent { get => parent_; set => SetParent(value); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent_) return;
            var world = position;
            bool was = gameObject.activeInHierarchy;
            if (parent_ != null) parent_.Children.Remove(this); else EngineLoop.RemoveRoot(gameObject);
            parent_ = p;
            if (p != null) p.Children.Add(this); else EngineLoop.AddRoot(gameObject);
            // Only the world position is kept here; Unity's SetParent with worldPositionStays also
            // changes the local rotation and scale so that they stay the same in world space.
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) EngineLoop.ActiveChanged(gameObject, gameObject.activeInHierarchy);
        }

        public Vector3 position
        {
            get => parent_ == null ? localPosition : parent_.position + Vector3.Scale(parent_.lossyScale, localPosition);
            set => localPosition = parent_ == null ? value : Div(value - parent_.position, parent_.lossyScale);
        }
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        public Vector3 lossyScale => parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);
        /// <summary>
        /// This rotation is only the local one and ignores every parent, while Unity's rotation is
        /// the world rotation, which combines the rotations of all the parents.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Transform root => parent_ == null ? this : parent_.root;
        public int childCount => Children.Count;
        public Transform GetChild(int index) => Children[index];

        /// <summary>A child by name or by a path of names separated by '/'. A placeholder stands for a scene or prefab
        /// part whose children are not written, so a name missing under it is made as a blank child.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                var child = t.Children.FirstOrDefault(c => c.gameObject.name == part);
                t = child ?? (t.gameObject.placeholder ? Placeholders.NewObject(part, t).transform : null);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        internal string Path => parent_ == null ? gameObject.name : parent_.Path + "/" + gameObject.name;
        internal IEnumerable<Transform> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) yield break;
            yield return this;
            foreach (var c in Children.ToList())
                foreach (var d in c.SelfAndDescendants(includeInactive)) yield return d;
        }
        public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();
    }
}
