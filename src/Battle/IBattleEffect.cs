/*
 * A battle effect played against an ITime source that can be stopped and emits itself on
 * finishing.
 */
using System;
using UnityEngine;
using UniRx;

namespace DRADELOR.Battle {

    public interface IBattleEffect {
        void Play(ITime time);
        void Stop();
        IObservable<IBattleEffect> OnFinished { get; }
        GameObject gameObject { get; }
    }

}
