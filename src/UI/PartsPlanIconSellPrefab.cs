using UniRx;
using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// One unit or ship in the EX point exchange: its icon, and plus and minus buttons that choose
    /// how many of its plans to give up (0 up to the plans it holds). TotalPrice is the EX points
    /// the chosen plans are worth.
    /// </summary>
    public class PartsPlanIconSellPrefab : MonoBehaviour {
        [SerializeField] UnitIcon unitIcon;
        [SerializeField] ShipIcon shipIcon;
        [SerializeField] UILabel nameLabel;
        [SerializeField] UILabel planLabel;
        [SerializeField] UILabel priceLabel;
        [SerializeField] UIButton plusButton;
        [SerializeField] UIButton minusButton;

        public readonly ReactiveProperty<int> ChangePlans = new ReactiveProperty<int>();
        public readonly ReactiveProperty<int> UnitPrice = new ReactiveProperty<int>();
        public readonly ReadOnlyReactiveProperty<int> TotalPrice;
        readonly ReactiveProperty<int> maxPlans = new ReactiveProperty<int>();

        public int planId { get; private set; }
        public Model.Character character { get; private set; }

        PartsPlanIconSellPrefab() {
            TotalPrice = ChangePlans.CombineLatest(UnitPrice, (count, price) => count * price).ToReadOnlyReactiveProperty();
        }

        void Awake() {
            plusButton.OnClickAsObservable().Where(_ => ChangePlans.Value < maxPlans.Value).Subscribe(_ => ChangePlans.Value++).AddTo(this);
            minusButton.OnClickAsObservable().Where(_ => ChangePlans.Value > 0).Subscribe(_ => ChangePlans.Value--).AddTo(this);
            ChangePlans.CombineLatest(maxPlans, (count, max) => count + "/" + max).Subscribe(text => planLabel.text = text).AddTo(this);
            TotalPrice.Subscribe(total => priceLabel.text = total + "pt").AddTo(this);
        }

        public void SetMaxPlans(int count) {
            maxPlans.Value = count;
        }

        /// <summary>EX points for one plan.</summary>
        public void SetUnitPrice(int price) {
            UnitPrice.Value = price;
        }

        public void Render(Model.Ship ship) {
            Render(ship, true);
            shipIcon.ShipID.Value = ship.ID;
        }

        public void Render(Model.Unit unit) {
            Render(unit, false);
            unitIcon.UnitID.Value = unit.ID;
        }

        void Render(Model.Character target, bool isShip) {
            character = target;
            planId = target.ID;
            nameLabel.text = target.Name;
            shipIcon.gameObject.SetActive(isShip);
            unitIcon.gameObject.SetActive(!isShip);
        }

        /// <summary>Starts again with none chosen, out of the plans held now.</summary>
        public void InitializationUpdate(int count) {
            maxPlans.Value = count;
            ChangePlans.Value = 0;
        }
    }
}
