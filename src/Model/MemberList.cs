/*
 * Keeps a deck's units and a reactive sum of their powers. TotalPower is recomputed only when the
 * list is built and after each Add or Remove, so it does not follow later changes to a unit's own
 * power. Added units are taken from LocalUser's unit list by id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>The units of a deck; TotalPower is the sum of their powers.</summary>
    public class MemberList : IMemberList
    {
        readonly List<Unit> members;
        readonly ReactiveProperty<int> totalPower = new ReactiveProperty<int>();

        public MemberList(IEnumerable<Unit> units)
        {
            // The units are copied, so later changes to the source do not reach this list.
            members = units.ToList();
            TotalPower = totalPower.ToReadOnlyReactiveProperty();
            Refresh();
        }

        public Unit this[int index] { get { return members[index]; } }
        public int Count { get { return members.Count; } }
        public ReadOnlyReactiveProperty<int> TotalPower { get; private set; }
        /// <summary>
        /// The explicit interface member returns a snapshot of the current sum.
        /// </summary>
        int IReadOnlyMemberList.TotalPower { get { return TotalPower.Value; } }

        /// <summary>Adds one of the user's units; false when it is unknown or already a member.</summary>
        public bool Add(int ms_id)
        {
            var unit = LocalUser.Instance.UserMSList.FirstOrDefault(u => u.ID == ms_id);
            // Both an unknown id and a unit that is already a member leave the list and the total
            // unchanged.
            if (unit == null || members.Any(u => u.ID == ms_id)) return false;
            members.Add(unit);
            Refresh();
            return true;
        }

        public bool Remove(int ms_id)
        {
            // RemoveAll removes every member with this id, and the result is true only when at
            // least one was removed.
            var removed = members.RemoveAll(u => u.ID == ms_id) > 0;
            Refresh();
            return removed;
        }

        void Refresh()
        {
            // For example, members with powers 1200 and 800 give 2000; an empty list gives 0.
            totalPower.Value = members.Sum(u => u.TotalPower.Value);
        }

        public IEnumerator<Unit> GetEnumerator()
        {
            return members.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
