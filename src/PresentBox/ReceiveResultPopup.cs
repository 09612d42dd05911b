/*
 * Shows a claim result. Create instantiates the popup prefab under the UI camera and resets its
 * scale, then Init writes one line per reward in the form "name xamount". OnYesClicked gives the
 * button's click stream to the caller, which decides how to close the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.PresentBox {
    /// <summary>
    /// Result popup of a claim-all: one line per received reward, name and amount.
    /// </summary>
    public class ReceiveResultPopup : UIPopup {
        [SerializeField]
        private UIButton btn;

        [SerializeField]
        private UILabel lblReceived;

        public static ReceiveResultPopup Create() {
            GameObject go = UnityEngine.Object.Instantiate(Assets.Load<GameObject>("Prefabs/UI/PresentBox/ReceiveResultPopup"));
            var popup = go.GetComponent<ReceiveResultPopup>();
            // The false argument keeps the prefab's local layout under the camera object, and the
            // scale is then forced to 1.
            go.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            go.transform.localScale = Vector3.one;
            return popup;
        }

        /// <summary>
        /// Returns the button's click observable on each access; subscribers must dispose their own
        /// subscriptions.
        /// </summary>
        public IObservable<UniRx.Unit> OnYesClicked { get { return btn.OnClickAsObservable(); } }

        public void Init(IEnumerable<ResourcePair> rewards) {
            // Rewards keep their given order. For example, a reward with name "Coin" and amount
            // 100 becomes the line "Coin x100".
            lblReceived.text = string.Join("\n", rewards.Select(r => string.Format("{0} x{1}", r.name, r.amount)).ToArray());
        }
    }
}
