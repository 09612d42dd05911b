/*
 * Each frame while playing, writes the whole seconds left before hideTime onto the label, counted
 * on the ITime given to PlayCoroutine.
 */
using System;
using System.Collections;
using DRADELOR.Battle;
using UniRx;
using UnityEngine;

namespace DRADELOR.SkillSystem
{
    /// <summary>The seconds left before a skill strikes, shown over its user.</summary>
    public class CountDown : TrackingBattleEffect
    {
        [SerializeField]
        UILabel label;

        ITime time;
        float elapsed;

        protected override IEnumerator PlayCoroutine(IObserver<UniRx.Unit> observer, CancellationToken token, ITime time)
        {
            this.time = time;
            elapsed = 0f;
            return base.PlayCoroutine(observer, token, time);
        }

        void Update()
        {
            if (!playing) return;
            elapsed += time.deltaTime;
            // Rounds up and stops at zero: with hideTime 3 and 0.2 s elapsed it shows 3, and after
            // 3 s it stays at 0.
            label.text = Mathf.CeilToInt(Mathf.Max(0f, hideTime - elapsed)).ToString();
        }
    }
}
