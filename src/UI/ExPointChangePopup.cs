/*
 * Lists one icon per character that holds plans, lets a count be chosen on each, and shows the sum
 * of their TotalPrice values. Awake starts in the not-selected state and watches that sum.
 * CreateListIcons builds the icons on its first call only, UpdateIcons later refreshes them from
 * the local user's data, and GetSelectedPlansList reads back the chosen counts. The confirm button
 * is enabled only while the total is positive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using DRADELOR.Model;
using DRADELOR.Master;
using System.Linq;
using System.Collections;

namespace DRADELOR.UI{
   public class ExPointChangePopup : UIPopup {
      // Inspector上でSetしてもらうもの
      [SerializeField] UIButton negative;
      [SerializeField] UIButton active;
      [SerializeField] UIGrid grid;
      [SerializeField] PartsPlanIconSellPrefab unitPrefab;
      [SerializeField] UILabel totalPoint;
      [SerializeField] UILabel cantChange;
      [SerializeField] GameObject selectPlanStatus;
      [SerializeField] GameObject notSelectPlanStatus;
      [SerializeField] GameObject confirmCantChangePlans;
      // Variables
      PartsPlanIconSellPrefab partsPlanIconSellPrefab;
      // Lists
      private List<PartsPlanIconSellPrefab> icons;
      private List<SelectPlan> selectPlan;
      // only to make the list once
      bool firstOnly;

      private void Awake() {
         this.icons = new List<PartsPlanIconSellPrefab>();
         this.selectPlan = new List<SelectPlan>();

         //初期状態 条件を満たしてないときの表示
         selectPlanStatus.SetActive(false);
         notSelectPlanStatus.SetActive(true);
         // Both flags are set together here and at every point where the total is checked.
         active.isEnabled = false;
         active.enabled = false;

         // icons is still empty when Awake runs, so the sum of their totals is watched each frame;
         // the icons CreateListIcons adds later count as soon as they are made.
         this.ObserveEveryValueChanged(p => p.icons.Sum(i => i.TotalPrice.Value))
            .Subscribe(_ => {
               var total = icons.Sum(i => i.TotalPrice.Value);
               // When total > 0, selectPlanStatus is shown and notSelectPlanStatus is hidden,
               // the same pattern UpdateIcons uses.
               var isSelected = total > 0;
               this.selectPlanStatus.SetActive(isSelected);
               this.notSelectPlanStatus.SetActive(!isSelected);
               this.active.isEnabled = isSelected;
               this.active.enabled = isSelected;
               this.totalPoint.text = total.ToString();
            })
            .AddTo(this);

         //初期状態でPlanが手持ちしてないとき
         this.cantChange.gameObject.SetActive((icons.Count <= 0));
         this.grid.enabled = true;
      }

      public IObservable<UniRx.Unit> OnNegativeClicked {
         get { return negative.OnClickAsObservable(); }
      }

      public IObservable<UniRx.Unit> OnActiveClicked {
         get { return active.OnClickAsObservable(); }
      }

      /// <summary>
      /// Expects characters whose IDs resolve in Master.Ship when IsShip is true and in Master.MS
      /// otherwise.
      /// </summary>
      public void CreateListIcons(IEnumerable<Model.Character> characterlist) {
         if (firstOnly) {
            return;
         }
         firstOnly = true;

         // 最初のPopupだけ動かして、移行は親の値を使う
         foreach (var localCharacter in characterlist) {
            Debug.Log("UnitId:" + localCharacter.ID.ToString());
            Debug.Log(string.Empty + localCharacter.PlanCnt.Value);
            var partsPlanIconSellPrefab = UIUtils
               .MakePrefab(unitPrefab.gameObject, grid.transform)
               .GetComponent<PartsPlanIconSellPrefab>();
            //IconListに詰める
            icons.Add(partsPlanIconSellPrefab);

            // SetMaxPlans is called before SetUnitPrice and Render; this order is kept for every
            // icon.
            partsPlanIconSellPrefab.SetMaxPlans(localCharacter.PlanCnt.Value);
            if (localCharacter.IsShip()) {
               var ship = DRADELOR.Master.Ship.Get(localCharacter.ID);
               partsPlanIconSellPrefab.SetUnitPrice(ship.rarity);
               partsPlanIconSellPrefab.Render(localCharacter as DRADELOR.Model.Ship);
            } else {
               var unit = DRADELOR.Master.MS.Get(localCharacter.ID);
               partsPlanIconSellPrefab.SetUnitPrice(unit.rarity);
               partsPlanIconSellPrefab.Render(localCharacter as DRADELOR.Model.Unit);
            }
         }
         // An empty characterlist leaves the no-plans message visible.
         this.cantChange.gameObject.SetActive((icons.Count <= 0));
      }

      public static ExPointChangePopup Create() {
         var popupUri = "Prefabs/UI/Popups/ExPointChangePopup";

         var popupObj = GameObject.Instantiate(Assets.Load<GameObject>(popupUri));
         // Unlike PurchaseResultPopup, this keeps the world position when reparenting and then
         // resets the scale to one.
         popupObj.transform.SetParent(GameObject.Find("UI Root/Camera").transform, worldPositionStays: true);
         popupObj.transform.localScale = Vector3.one;

         return popupObj.GetComponent<ExPointChangePopup>();
      }

      /// <summary>
      /// Reuses one list and clears it on each call, so a list returned earlier changes on the next
      /// call. Only icons with a positive ChangePlans count are included; for example, an icon with
      /// 2 chosen and a UnitPrice of 5 becomes SelectPlan(ID, 2, 5).
      /// </summary>
      public List<SelectPlan> GetSelectedPlansList() {
         selectPlan.Clear();
         for (int i = icons.Count, j = 0; j < i; j++) {
            var icon = icons[j];
            //選んだ数がゼロ以上ならば
            if (icon.ChangePlans.Value > 0) {
               var select = new SelectPlan(icon.character.ID, icon.ChangePlans.Value, icon.UnitPrice.Value);
               selectPlan.Add(select);
            }
         }
         return selectPlan;
      }

      /// <summary>
      /// Refreshes the icons from the local user's MS and ship lists, filtered to Rarity 6 or
      /// higher, and matches each character to an icon by planId == ID. Icons with no matching
      /// character keep their last state and visibility.
      /// </summary>
      public void UpdateIcons() {
         IEnumerable<Model.Character> localCharacters =
             DRADELOR.Model.LocalUser.Instance.UserMSList.Cast<Model.Character>()
                   .Concat(DRADELOR.Model.LocalUser.Instance.UserShipList.Cast<Model.Character>())
                   .Where(cha => cha.Rarity.Value >= 6);

         int shownCount = 0;

         foreach (var localCharacter in localCharacters) {
            for (int i = icons.Count, j = 0; j < i; j++) {
               var icon = icons[j];
               if (icon.planId == localCharacter.ID) {
                  icon.InitializationUpdate(localCharacter.PlanCnt.Value);
                  // Icons for characters holding zero plans are hidden and are not counted in
                  // shownCount.
                  var isShown = localCharacter.PlanCnt.Value > 0;
                  icon.gameObject.SetActive(isShown);
                  if (isShown) shownCount++;
                  break;
               }
            }
         }

         // The confirm button needs both a positive total and at least one shown icon. When no
         // icon is shown, confirmCantChangePlans appears.
         int total = icons.Sum(i => i.TotalPrice.Value);
         {
            // IconListのポイントが０以上ならば
            var canChange = total > 0 && shownCount != 0;
            this.selectPlanStatus.SetActive(canChange);
            this.notSelectPlanStatus.SetActive(!canChange);
            this.confirmCantChangePlans.SetActive(shownCount == 0);
            this.active.isEnabled = canChange;
            this.active.enabled = canChange;
            this.totalPoint.text = total.ToString();
            this.grid.enabled = true;
            // Lays the grid out again after icons have been shown or hidden.
            this.grid.Reposition();
         }
      }
   }
}
