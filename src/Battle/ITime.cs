/*
 * A time source for battle objects: frame delta, reactive local time scale, sorting layer name and
 * a UniRx scheduler.
 */
using UniRx;

namespace DRADELOR.Battle {
    public interface ITime {
        float deltaTime { get; }
        IReadOnlyReactiveProperty<float> localTimeScale { get; }
        ReadOnlyReactiveProperty<string> sortingLayer { get; }
        IScheduler scheduler { get; }
    }

}
