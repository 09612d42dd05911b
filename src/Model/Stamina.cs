/*
 * Mirrors the user's stamina from server rows as an observable value that only Update can change.
 */
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>The user's stamina as the server last reported it.</summary>
    public class Stamina
    {
        readonly ReactiveProperty<int> presentPoint = new ReactiveProperty<int>();

        public Stamina()
        {
            PresentPoint = presentPoint.ToReadOnlyReactiveProperty();
        }

        public ReadOnlyReactiveProperty<int> PresentPoint { get; private set; }

        public void Update(DTO.t_user_point point)
        {
            // A null row keeps the last reported value rather than resetting it.
            if (point == null) return;
            presentPoint.Value = point.point;
        }
    }
}
