/*
 * Init takes a snapshot. The list is built once from the skill's user, enemies or friends, and
 * later enumeration returns that same list even if units move or die; before Init it is empty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRADELOR.SkillSystem
{
    /// <summary>
    /// Picks a skill's targets when it starts: the user, or the nearest count (0: all) of the
    /// user's enemies or friends on the field.
    /// </summary>
    [AddComponentMenu("SkillSystem/TargetSelector")]
    public class TargetSelector : MonoBehaviour, IEnumerable<GameObject>
    {
        public enum Side
        {
            Enemies,
            Friends,
            User,
        }

        [SerializeField, Tooltip("対象の陣営")]
        Side side;
        [SerializeField, Tooltip("対象の数 (0: 全員)")]
        int count;

        List<GameObject> targets = new List<GameObject>();

        public void Init(Skill skill)
        {
            var user = skill.UserGameObject;
            var candidates = side == Side.User ? new[] { user } : side == Side.Enemies ? skill.Enemies : skill.Friends;
            // A null list gives no targets. Destroyed or inactive objects are dropped, which also
            // drops an inactive user, and OrderBy keeps the list order for equal distances.
            var ordered = (candidates ?? Enumerable.Empty<GameObject>()).Where(go => go != null && go.activeInHierarchy)
                .OrderBy(go => (go.transform.position - user.transform.position).magnitude);
            // A count of 0 or below keeps everyone; a count of 2 with 5 candidates keeps the
            // nearest 2.
            targets = (0 < count ? ordered.Take(count) : ordered).ToList();
        }

        public IEnumerator<GameObject> GetEnumerator()
        {
            return targets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
