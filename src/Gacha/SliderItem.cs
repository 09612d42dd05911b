/*
 * An indicator dot of a slider. SetHighlight shows either its active or its inactive sprite, and a
 * click reports the item itself, so a listener can read its index.
 */
using System;
using UnityEngine;
using UniRx;

namespace DRADELOR.Gacha
{
    class SliderItem : MonoBehaviour
    {
        UIButton button;
        public int index;

        [SerializeField] UISprite activeIndicatorSprite;
        [SerializeField] UISprite inActiveIndicatorSprite;

        void Awake()
        {
            button = GetComponent<UIButton>();
        }

        /// <summary>
        /// Only one of the two sprites is visible for either flag.
        /// </summary>
        public void SetHighlight(bool flg)
        {
            activeIndicatorSprite.gameObject.SetActive(flg);
            inActiveIndicatorSprite.gameObject.SetActive(!flg);
        }

        public IObservable<SliderItem> OnClieked
        {
            get { return button.OnClickAsObservable().Select(_ => this); }
        }
    }
}
