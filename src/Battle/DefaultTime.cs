/*
 * One shared clock made through a private constructor. Its scale starts at 1 and nothing here
 * changes it, so deltaTime equals the engine's, its sorting layer is always Default and its work
 * runs on the main thread scheduler.
 */
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle
{
    /// <summary>The battle clock when nothing else is given: the engine's time at scale 1.</summary>
    public class DefaultTime : ITime
    {
        public static DefaultTime Instance { get; } = new DefaultTime();

        readonly ReactiveProperty<float> timeScale = new ReactiveProperty<float>(1f);

        DefaultTime()
        {
            sortingLayer = new ReactiveProperty<string>("Default").ToReadOnlyReactiveProperty();
        }

        public float deltaTime { get { return Time.deltaTime * timeScale.Value; } }
        public IReadOnlyReactiveProperty<float> localTimeScale { get { return timeScale; } }
        public ReadOnlyReactiveProperty<string> sortingLayer { get; private set; }
        public IScheduler scheduler { get { return Scheduler.MainThread; } }
    }
}
