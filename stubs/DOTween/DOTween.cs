// Stand-in for DOTween (DG.Tweening): the transform tweens src calls, played over game time from the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A running tween: each frame before Update it moves its value along the default ease (OutQuad) until duration has passed.</summary>
    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();
        static Tweener() => EngineLoop.BeforeUpdate += Tick;

        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;

        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.apply = apply;
            running.Add(this);
        }

        static void Tick()
        {
            foreach (var t in running.ToArray())
            {
                if (t.target == null) { running.Remove(t); continue; }   // target destroyed: the tween dies with it
                t.elapsed += Time.deltaTime;
                float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.apply(1 - (1 - p) * (1 - p));
                if (p >= 1) running.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform transform, float endValue, float duration)
        {
            var from = transform.localScale;
            var to = new Vector3(endValue, endValue, endValue);
            return new Tweener(transform, duration, k => transform.localScale = from + (to - from) * k);
        }
    }
}
