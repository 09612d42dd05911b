using System;
using System.Collections.Generic;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Billing.UI {
    /// <summary>
    /// A list of products to buy (coin packs or diamonds), one button a product; OnSelected gives
    /// the index of the product clicked. The close button pops it.
    /// </summary>
    public class BillingShopPopup : UIPopup {
        [SerializeField] UILabel titleLabel;
        [SerializeField] UIGrid grid;
        [SerializeField] UIButton closeButton;

        readonly Subject<int> selected = new Subject<int>();
        readonly List<GameObject> rows = new List<GameObject>();

        public static BillingShopPopup Create() {
            var popup = UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Billing/BillingShopPopup"), GameObject.Find("UI Root/Camera").transform).GetComponent<BillingShopPopup>();
            popup.closeButton.OnClickAsObservable().Subscribe(_ => Pop()).AddTo(popup);
            return popup;
        }

        public IObservable<int> OnSelected {
            get { return selected; }
        }

        /// <summary>Replaces the rows with one for each product text.</summary>
        public void SetProducts(string title, IEnumerable<string> products) {
            titleLabel.text = title;
            foreach (var row in rows) Destroy(row);
            rows.Clear();
            foreach (var text in products) {
                var index = rows.Count;
                var row = new GameObject("Product");
                row.transform.SetParent(grid.transform, false);
                row.AddComponent<UILabel>().text = text;
                row.AddComponent<UIButton>().OnClickAsObservable().Subscribe(_ => selected.OnNext(index)).AddTo(this);
                rows.Add(row);
            }
            grid.Reposition();
        }
    }
}
