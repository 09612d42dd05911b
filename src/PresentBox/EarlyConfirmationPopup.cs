/*
 * Popup that confirms a received special present. Create instantiates its prefab under the UI
 * camera, Init shows the resource amount with an icon chosen by resource type, and OnYesClicked
 * exposes the confirm button's clicks.
 */
using System;
using DRADELOR.Common.UI;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.PresentBox {
    public class EarlyConfirmationPopup : UIPopup {
        [SerializeField]
        private UILabel staminaAmount;

        [SerializeField]
        private VariableCurrencyIcon currencyIcon;

        [SerializeField]
        private UIButton btn;

        public IObservable<UniRx.Unit> OnYesClicked { get { return btn.OnClickAsObservable(); } }

        public static EarlyConfirmationPopup Create() {
            GameObject go = UnityEngine.Object.Instantiate(Assets.Load<GameObject>("Prefabs/UI/PresentBox/EarlyConfirmationPopup"));
            var popup = go.GetComponent<EarlyConfirmationPopup>();
            go.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            go.transform.localScale = Vector3.one;
            return popup;
        }

        public void Init(ResourcePair resource) {
            // Shows the amount as x plus the number, so 3 becomes "x3".
            staminaAmount.text = string.Format("x{0}", resource.amount);
            currencyIcon.Init(resource.resource_type);
        }
    }
}
