using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.MyPage.UI {
    /// <summary>
    /// The MyPage header of a sub-screen: its title, a home and a back button.
    /// </summary>
    public class MyPageHeaderNavigation : MonoBehaviour {
        [SerializeField] UILabel titleLabel;
        [SerializeField] UIButton homeButton;
        [SerializeField] UIButton backButton;

        public IObservable<Unit> HomeButtonClicked { get { return homeButton.OnClickAsObservable(); } }

        public IObservable<Unit> OnClickedBack { get { return backButton.OnClickAsObservable(); } }

        /// <summary>Shown at once; duration is the fade-in time, which has no look here.</summary>
        public void Show(float duration) {
            gameObject.SetActive(true);
        }

        public void SetTitle(string title) {
            titleLabel.text = title;
        }
    }
}
