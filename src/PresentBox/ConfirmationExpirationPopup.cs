/*
 * Popup listing presents that could not be received. Create builds it from its prefab under the UI
 * camera, Init writes the resource name of each present, and OnYesClicked relays the button's
 * clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.PresentBox {
    public class ConfirmationExpirationPopup : UIPopup {
        [SerializeField]
        private UIButton btn;

        [SerializeField]
        private UILabel lblNotReceived;

        public static ConfirmationExpirationPopup Create() {
            GameObject go = UnityEngine.Object.Instantiate(Assets.Load<GameObject>("Prefabs/UI/PresentBox/ConfirmationExpirationPopup"));
            var popup = go.GetComponent<ConfirmationExpirationPopup>();
            go.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            go.transform.localScale = Vector3.one;
            return popup;
        }

        public IObservable<UniRx.Unit> OnYesClicked { get { return btn.OnClickAsObservable(); } }
        public void Init(IEnumerable<Present> notReceived) {
            // Names are joined one per line: presents named A and B give "A\nB", and an empty
            // sequence leaves the label empty.
            lblNotReceived.text = string.Join("\n", (from p in notReceived
                                                      select p.ResourcePair.name).ToArray<string>());
        }
    }
}
