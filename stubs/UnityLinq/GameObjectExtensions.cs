// Stand-in for LINQ to GameObject (Unity.Linq): the tree traversal src calls.
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Linq
{
    public static class GameObjectExtensions
    {
        /// <summary>The object itself, then every descendant depth first, inactive ones included.</summary>
        public static IEnumerable<GameObject> DescendantsAndSelf(this GameObject origin)
        {
            yield return origin;
            foreach (Transform child in origin.transform)
                foreach (var g in child.gameObject.DescendantsAndSelf()) yield return g;
        }
    }
}
