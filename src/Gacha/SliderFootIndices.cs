/*
 * Footer indicators for a slider: they report clicked item indices, highlight the current item and
 * hide unused ones, and they do nothing in tutorial mode.
 */
using System;
using UnityEngine;
using UniRx;
using System.Linq;
using DRADELOR.Tutorial;

namespace DRADELOR.Gacha
{
    public class SliderFootIndices : MonoBehaviour 
    {
        [SerializeField] SliderItem[] sliderItems;

        ReactiveProperty<int> selectedIndex;
        public IObservable<int> SelectedSliderIndex;

        void Awake()
        {
            // The value -1 marks no selection and is filtered out, so SelectedSliderIndex only
            // emits real clicks; it stays null until Awake runs.
            selectedIndex = new ReactiveProperty<int>(-1).AddTo(this);
            SelectedSliderIndex = selectedIndex
                .Where(i => i != -1)
                .AsObservable();
        }

        public void Init()
        {
            if (TutorialStatus.IsTutorialMode == true) { return; }

            // The click streams of all items are merged into one subscription; clicking the item
            // already selected emits nothing, since the property only notifies on change.
            sliderItems
                .Select(i => i.OnClieked)
                .Merge()
                .Subscribe(item => selectedIndex.Value = item.index)
                .AddTo(this);
        }

        public void UpdateIndex(int index)
        {
            if (TutorialStatus.IsTutorialMode == true) { return; }

            foreach(var item in sliderItems)
            {
                item.SetHighlight(item.index == index);
            }
        }

        public void SetIndices(int maxColumns)
        {
            if (TutorialStatus.IsTutorialMode == true) { return; }

            foreach(var item in sliderItems)
            {
                // An item shows when its index is at most maxColumns, e.g. maxColumns 2 shows
                // indices 0, 1 and 2.
                item.gameObject.SetActive(maxColumns + 1 > item.index);    
            }
        }
    }
}
