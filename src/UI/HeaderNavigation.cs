using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>The header of a scene: its title and the back button.</summary>
    public class HeaderNavigation : MonoBehaviour {
        [SerializeField] UILabel titleLabel;
        [SerializeField] UIButton backButton;

        public void SetTitle(string title) {
            titleLabel.text = title;
        }

        public IObservable<UniRx.Unit> OnClickedBack {
            get { return backButton.OnClickAsObservable(); }
        }
    }
}
