using System;
using UniRx;
using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// Moves a unit's model: its win pose (by number) or a skill's motion (the state of that
    /// name). Each motion starts at the call; the stream gives one Unit once it has started.
    /// </summary>
    public class MSAnimator : MonoBehaviour {
        [SerializeField] Animator animator;

        public IObservable<UniRx.Unit> Win(int type) {
            animator.SetInteger("WinType", type);
            animator.SetTrigger("Win");
            return Observable.Return(UniRx.Unit.Default);
        }

        public IObservable<UniRx.Unit> Skill(string stateName) {
            animator.Play(stateName);
            return Observable.Return(UniRx.Unit.Default);
        }
    }
}
