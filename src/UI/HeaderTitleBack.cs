using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// A screen's title bar with a back button.
    /// </summary>
    public class HeaderTitleBack : MonoBehaviour {
        [SerializeField] UIButton backButton;

        public IObservable<Unit> OnClickedBack { get { return backButton.OnClickAsObservable(); } }
    }
}
