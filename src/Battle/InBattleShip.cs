using System;
using UniRx;

namespace DRADELOR.Battle
{
    /// <summary>The ship one side has on the field (null Value while it has none).</summary>
    public class InBattleShip : IDisposable
    {
        readonly ReactiveProperty<BattleShip> battleShip = new ReactiveProperty<BattleShip>();

        public IReadOnlyReactiveProperty<BattleShip> BattleShip { get { return battleShip; } }

        public void Set(BattleShip ship)
        {
            battleShip.Value = ship;
        }

        public void Dispose()
        {
            battleShip.Dispose();
        }
    }
}
