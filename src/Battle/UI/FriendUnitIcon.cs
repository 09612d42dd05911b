using System;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle.UI
{
    /// <summary>
    /// The icon of one friend unit: its name, SP and line. Tapping it (button) asks for the special
    /// skill; the up and down parts stand for swiping it up (front line) and down (back line). It
    /// shows only while it has a unit.
    /// </summary>
    public class FriendUnitIcon : MonoBehaviour
    {
        [SerializeField] UIButton button;
        [SerializeField] UIButton up;
        [SerializeField] UIButton down;
        [SerializeField] UILabel label;

        public ReactiveProperty<BattleUnit> Unit { get; private set; }
        public IObservable<UniRx.Unit> OnClicked { get { return button.OnClickAsObservable(); } }
        public IObservable<UniRx.Unit> OnSwipeUp { get { return up.OnClickAsObservable(); } }
        public IObservable<UniRx.Unit> OnSwipeDown { get { return down.OnClickAsObservable(); } }

        void Awake()
        {
            Unit = new ReactiveProperty<BattleUnit>().AddTo(this);
            Unit.Subscribe(unit => gameObject.SetActive(unit != null)).AddTo(this);
        }

        void LateUpdate()
        {
            var unit = Unit.Value;
            if (unit == null || unit.Status == null) return;
            label.text = unit.Status.IsDead.Value ? unit.name + "  down" : string.Format("{0}  SP {1}  {2}", unit.name, unit.Status.SP.Value, unit.Status.Position.Value);
        }
    }
}
