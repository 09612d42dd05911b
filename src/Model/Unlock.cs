using System;
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>
    /// Unlock state of one feature. IsAvailable: the feature is open (a record exists).
    /// Unlocked: open and its guide is done (or it has none). IsNeedToGuide: open, guide pending.
    /// </summary>
    public class Unlock : IDisposable
    {
        readonly ReactiveProperty<bool> available = new ReactiveProperty<bool>();
        readonly ReactiveProperty<bool> guided = new ReactiveProperty<bool>();

        public Unlock(UnlockType id)
        {
            ID = id;
            IsAvailable = available.ToReadOnlyReactiveProperty();
            Unlocked = available.CombineLatest(guided, (a, g) => a && (g || !id.IsGuideExist())).ToReadOnlyReactiveProperty();
        }

        public UnlockType ID { get; private set; }
        public ReadOnlyReactiveProperty<bool> IsAvailable { get; private set; }
        public ReadOnlyReactiveProperty<bool> Unlocked { get; private set; }

        public bool IsNeedToGuide()
        {
            return available.Value && !guided.Value && ID.IsGuideExist();
        }

        public void Update(DTO.t_user_unlock t_user_unlock)
        {
            available.Value = true;
            guided.Value = t_user_unlock.guide_flag != 0;
        }

        public void Dispose()
        {
            IsAvailable.Dispose();
            Unlocked.Dispose();
            available.Dispose();
            guided.Dispose();
        }
    }
}
