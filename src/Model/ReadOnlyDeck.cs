using System.Collections.Generic;
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>A deck of units and an optional ship (null Value when it has none).</summary>
    public class ReadOnlyDeck
    {
        readonly ReactiveProperty<Ship> ship;

        public ReadOnlyDeck(IEnumerable<Unit> members, Ship ship)
        {
            Members = new MemberList(members);
            this.ship = new ReactiveProperty<Ship>(ship);
            Ship = this.ship.ToReadOnlyReactiveProperty();
        }

        public IReadOnlyMemberList Members { get; private set; }
        public ReadOnlyReactiveProperty<Ship> Ship { get; private set; }
    }
}
