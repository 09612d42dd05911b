/*
 * Holds the user's arena points and title points as reactive values.
 */
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>The user's arena standing: arena points (a shop currency) and title points.</summary>
    public class Arena
    {
        /// <summary>
        /// The writable properties stay private; outside code sees only the read-only views created
        /// in the constructor.
        /// </summary>
        readonly ReactiveProperty<int> arenaPoint = new ReactiveProperty<int>();
        readonly ReactiveProperty<int> titlePoint = new ReactiveProperty<int>();

        public Arena()
        {
            // The views follow the private properties, so subscribers see every change made in
            // Update.
            ArenaPoint = arenaPoint.ToReadOnlyReactiveProperty();
            TitlePoint = titlePoint.ToReadOnlyReactiveProperty();
        }

        public ReadOnlyReactiveProperty<int> ArenaPoint { get; private set; }
        public ReadOnlyReactiveProperty<int> TitlePoint { get; private set; }

        public void Update(DTO.t_user_arena t_user_arena)
        {
            // A reply without arena data leaves both values as they were.
            if (t_user_arena == null) return;
            arenaPoint.Value = t_user_arena.arena_pt;
            titlePoint.Value = t_user_arena.title_pt;
        }
    }
}
