using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle.UI
{
    /// <summary>
    /// The icon of the friend ship: tapping it (button) asks for the ship's special skill; its
    /// energy gauge shows the charge.
    /// </summary>
    public class FriendShipIcon : MonoBehaviour
    {
        [SerializeField] UIButton button;
        [SerializeField] UILabel energyGauge;

        public ReactiveProperty<BattleShip> Ship { get; private set; }
        public IObservable<UniRx.Unit> OnClicked { get { return button.OnClickAsObservable(); } }

        void Awake()
        {
            Ship = new ReactiveProperty<BattleShip>().AddTo(this);
        }

        public void SetEnergyGaugeVisibility(bool visible)
        {
            energyGauge.gameObject.SetActive(visible);
        }

        void LateUpdate()
        {
            var ship = Ship.Value;
            var status = ship == null ? null : ship.Status as PCBattleShipStatus;
            if (status != null) energyGauge.text = string.Format("Charge {0}  ({1}/{2})", status.ChargeCount.Value, status.ChargeTimer.Value, status.ChargeDuration);
        }
    }
}
