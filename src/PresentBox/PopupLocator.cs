using UnityEngine;

namespace DRADELOR.PresentBox {
    /// <summary>
    /// The present box popups, each made on first use and reused after. It lives in the scene
    /// that first asks for it and goes with it.
    /// </summary>
    public class PopupLocator : BaseLocatorMonoBehaviour {
        static PopupLocator instance;

        public static PopupLocator Instance {
            get { return instance != null ? instance : (instance = new GameObject("PopupLocator").AddComponent<PopupLocator>()); }
        }

        protected override void Init() {
            methodCache[typeof(ReceiveResultPopup)] = () => ReceiveResultPopup.Create();
            methodCache[typeof(EarlyConfirmationPopup)] = () => EarlyConfirmationPopup.Create();
            methodCache[typeof(BasicConfirmationPopup)] = () => BasicConfirmationPopup.Create();
            methodCache[typeof(ConfirmationExpirationPopup)] = () => ConfirmationExpirationPopup.Create();
        }
    }
}
