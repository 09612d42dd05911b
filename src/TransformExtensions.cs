using System;
using System.Collections;
using DRADELOR.Battle;
using UniRx;
using UnityEngine;

namespace DRADELOR
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Moves the transform to destination along an arc in duration seconds of the clock: the
        /// arc's top is 1 unit, plus the offset, above the middle of the way. Fires once on arrival.
        /// </summary>
        public static IObservable<UniRx.Unit> ParabolicMove2D(this Transform transform, Vector3 destination, Vector2 offset, float duration, ITime time)
        {
            return Observable.FromCoroutine<UniRx.Unit>((observer, token) => Move(observer, token, transform, destination, offset, duration, time));
        }

        /// <summary>Turns the transform about z so that its up axis (up) points at target.</summary>
        public static void LookAt2D(this Transform transform, Vector3 target, Vector2 up)
        {
            var direction = target - transform.position;
            var radians = Math.Atan2(direction.y, direction.x) - Math.Atan2(up.y, up.x);
            transform.rotation = Quaternion.Euler(0f, 0f, (float)(radians * 180 / Math.PI));
        }

        static IEnumerator Move(IObserver<UniRx.Unit> observer, CancellationToken token, Transform transform, Vector3 destination, Vector2 offset, float duration, ITime time)
        {
            var from = transform.position;
            var top = (Vector3)offset + new Vector3(0f, 1f, 0f);
            for (var t = 0f; t < duration; t += time.deltaTime)
            {
                var r = t / duration;
                transform.position = from + (destination - from) * r + top * (4f * r * (1f - r));
                yield return null;
                if (token.IsCancellationRequested) yield break;
            }
            transform.position = destination;
            observer.OnNext(UniRx.Unit.Default);
            observer.OnCompleted();
        }
    }
}
