/*
 * A horizontal-list icon whose click and long-tap streams emit the icon itself; Show binds a
 * model, environment, series IDs and selection state.
 */
using System;
using UniRx;

namespace DRADELOR.BattlePreparation.UI {

    public interface IHorizontalListIcon<TIcon, TModel> 
    {
        IObservable<TIcon> OnClicked { get; }
        IObservable<TIcon> OnLongTap { get; }
        ReadOnlyReactiveProperty<TModel> Model { get; }

        void Show( TModel model, StageEnvironmentType environment, int[] series_id, bool selected );
        void Hide();
    }

}
