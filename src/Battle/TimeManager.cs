using UniRx;

namespace DRADELOR.Battle
{
    /// <summary>Whether the battle is paused; the battle input and clocks hold while it is.</summary>
    public class TimeManager
    {
        public static TimeManager Instance { get; } = new TimeManager();

        readonly ReactiveProperty<bool> paused = new ReactiveProperty<bool>(false);

        public IReadOnlyReactiveProperty<bool> Paused { get { return paused; } }
    }
}
