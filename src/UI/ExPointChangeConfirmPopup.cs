using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// Second step of the EX point exchange: shows the plans chosen in ExPointChangePopup, split
    /// into units and ships, and the EX points they give; its positive button sends them.
    /// </summary>
    public class ExPointChangeConfirmPopup : UIPopup {
        [SerializeField] UIButton negative;
        [SerializeField] UIButton active;
        [SerializeField] UIGrid grid;
        [SerializeField] PartsPlanIconSellPrefab unitPrefab;
        [SerializeField] UILabel totalPoint;

        readonly List<PartsPlanIconSellPrefab> icons = new List<PartsPlanIconSellPrefab>();

        public List<SelectPlan> SelectMSList { get; private set; }
        public List<SelectPlan> SelectShipList { get; private set; }

        public static ExPointChangeConfirmPopup Create() {
            return UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Popups/ExPointChangeConfirmPopup"), GameObject.Find("UI Root/Camera").transform)
                .GetComponent<ExPointChangeConfirmPopup>();
        }

        public IObservable<UniRx.Unit> OnNegativeClicked {
            get { return negative.OnClickAsObservable(); }
        }

        public IObservable<UniRx.Unit> OnActiveClicked {
            get { return active.OnClickAsObservable(); }
        }

        /// <summary>One icon for each character; only the first call makes them.</summary>
        public void CreateListIcons(IEnumerable<Model.Character> characters) {
            if (icons.Count > 0) return;
            foreach (var character in characters) {
                var icon = UIUtils.MakePrefab(unitPrefab.gameObject, grid.transform).GetComponent<PartsPlanIconSellPrefab>();
                if (character.IsShip()) icon.Render(character as Model.Ship);
                else icon.Render(character as Model.Unit);
                icons.Add(icon);
            }
        }

        /// <summary>Reads each character's plans again; none is chosen until SetSelectPlans.</summary>
        public void UpdateIcons() {
            foreach (var icon in icons) icon.InitializationUpdate(icon.character.PlanCnt.Value);
        }

        /// <summary>Keeps a copy of the chosen plans and shows only the characters chosen.</summary>
        public void SetSelectPlans(List<SelectPlan> plans) {
            SelectMSList = plans.Where(p => !Model.Character.IsShip(p.ID)).ToList();
            SelectShipList = plans.Where(p => Model.Character.IsShip(p.ID)).ToList();
            foreach (var icon in icons) {
                var plan = plans.FirstOrDefault(p => p.ID == icon.planId);
                icon.gameObject.SetActive(plan != null);
                if (plan == null) continue;
                icon.SetUnitPrice(plan.UnitPrice);
                icon.SetMaxPlans(plan.Count);
                icon.ChangePlans.Value = plan.Count;
            }
            totalPoint.text = plans.Sum(p => p.Count * p.UnitPrice).ToString();
            active.isEnabled = plans.Count > 0;
            grid.Reposition();
        }

        public List<SelectPlan> GetSelectedMsList() {
            return SelectMSList;
        }

        public List<SelectPlan> GetSelectedShipList() {
            return SelectShipList;
        }
    }
}
