/*
 * Popup telling the player that a gacha cannot be afforded: Create instantiates the prefab under
 * the UI camera, Init fills the title and message for one gacha, and the caller handles Yes
 * through OnYesClicked.
 */
using System;
using DRADELOR.UI;
using UnityEngine;
using UniRx;
using DRADELOR.Model;

namespace DRADELOR.Gacha
{
    public class NotEnoughCurrencyPopup : UIPopup
    {
        [SerializeField] UILabel lblTitle;
        [SerializeField] UILabel lblMessage;
        [SerializeField] UIButton btnYes;
        [SerializeField] UIButton btnNo;
        [SerializeField] UIButton btnClose;

        /// <summary>
        /// Each access returns a new stream from the button; subscribers decide what Yes does.
        /// </summary>
        public IObservable<UniRx.Unit> OnYesClicked 
        {
            get { return btnYes.OnClickAsObservable(); }
        }

        public IObservable<UniRx.Unit> OnNoClicked
        {
            get { return btnNo.OnClickAsObservable(); }
        }

        public static NotEnoughCurrencyPopup Create()
        {
            var go = GameObject.Instantiate(Assets.Load<GameObject>("Prefabs/UI/Gacha/NotEnoughCurrencyPopup"));
            // SetParent with false keeps the prefab's local layout under the camera.
            go.transform.SetParent(GameObject.Find("UI Root/Camera").transform, false);
            go.transform.localScale = Vector3.one;
            return go.GetComponent<NotEnoughCurrencyPopup>();
        }

        public void Init(DRADELOR.Model.Gacha gacha)
        {
            lblTitle.text = gacha.Name;

            // A Coin gacha names coins; any other ResourceType names diamonds.
            var currency = gacha.ResourceType == ResourceType.Coin ?
                                                   Localization.Get("lbl_common_coin") :
                                                   Localization.Get("lbl_common_diamond");

            lblMessage.text = string.Format(Localization.Get("lbl_common_insufficient"), currency);

            // No and Close both pop the popup, and AddTo ends these subscriptions along with it;
            // calling Init again adds further subscriptions.
            btnNo.OnClickAsObservable().Subscribe(_ => Pop(1)).AddTo(this);
            btnClose.OnClickAsObservable().Subscribe(_ => Pop(1)).AddTo(this);
        }
    }
}
