using System;
using UniRx;
using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// A unit's model drawn as a widget: setting MSID loads the model (Path.ToUnit) under this
    /// object, replacing the one before; Inverse mirrors it; alpha 0 hides it.
    /// </summary>
    public class UIRawUnit : UITexture {
        public readonly ReactiveProperty<int> MSID = new ReactiveProperty<int>();
        public readonly ReactiveProperty<bool> Inverse = new ReactiveProperty<bool>();
        readonly ReactiveProperty<GameObject> unit = new ReactiveProperty<GameObject>();

        /// <summary>The model shown, null until it is loaded.</summary>
        public IReadOnlyReactiveProperty<GameObject> Unit { get { return unit; } }

        /// <summary>The model's MSAnimator, null until the model is loaded.</summary>
        public IObservable<MSAnimator> MSAnimator { get { return unit.Select(u => u == null ? null : u.GetComponent<MSAnimator>()); } }

        /// <summary>The model strikes its win pose, as soon as it is loaded.</summary>
        public void Win(int type) {
            MSAnimator.Where(a => a != null).Take(1).Subscribe(a => a.Win(type)).AddTo(this);
        }

        void Awake() {
            MSID.Where(id => id != 0)
                .Select(id => Assets.LoadFromAssetBundleAsync<GameObject>(Path.ToUnit(id), this))
                .Switch()
                .Subscribe(prefab => {
                    if (unit.Value != null) Destroy(unit.Value);
                    unit.Value = UI.UIUtils.MakePrefab(prefab, transform);
                }).AddTo(this);
            Inverse.Subscribe(inverse => {
                var scale = transform.localScale;
                scale.x = Mathf.Abs(scale.x) * (inverse ? -1 : 1);
                transform.localScale = scale;
            }).AddTo(this);
        }
    }
}
