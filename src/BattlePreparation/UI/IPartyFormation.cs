/*
 * Party formation view with streams for switch, ship and unit taps, where unit taps carry a
 * UnitSelection, plus reactive members and ship.
 */
using System;
using UnityEngine;
using UniRx;

namespace DRADELOR.BattlePreparation.UI {
	using Model;

	public interface IPartyFormation {
		IObservable<UniRx.Unit>				OnSwitchClicked { get; }
		IObservable<UniRx.Unit>				OnShipClicked { get; }
		IObservable<UnitSelection>			OnMSClicked { get; }
		IObservable<UnitSelection>			OnMSLongTap { get; }
		IObservable<UnitSelection>			OnMSLongTapEnd { get; }
		/// <summary>
		/// Unit here resolves through the inner using Model directive, which is why the UniRx type
		/// above is written out as UniRx.Unit.
		/// </summary>
		ReactiveProperty<Unit[]>			Members { get; }
		ReactiveProperty<Model.Ship>		Ship { get; }
	}
}
