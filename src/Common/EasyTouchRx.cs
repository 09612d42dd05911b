/*
 * Turns EasyTouch's static gesture events into UniRx streams. The constructor wraps private
 * sources in read-only views, then attaches one handler per EasyTouch event, and each handler only
 * forwards the Gesture to its source. Pinch in, pinch out and two-finger touch go into reactive
 * properties that keep the latest gesture. The three long-tap events go through subjects that keep
 * nothing. Dispose must be called to detach the handlers from the static events.
 */
namespace DRADELOR.Common
{
    using System;
    using UniRx;

    public class EasyTouchRx : System.IDisposable
    {
        /// <summary>
        /// Holds only the three read-only property views made in the constructor; the subjects are
        /// never added here.
        /// </summary>
        private CompositeDisposable _disposables = new CompositeDisposable();
        /// <summary>
        /// Assigning a gesture equal to the stored one raises no notification, since UniRx reactive
        /// properties skip equal values.
        /// </summary>
        private ReactiveProperty<Gesture> _OnPinchIn = new ReactiveProperty<Gesture>();
        private ReactiveProperty<Gesture> _OnPinchOut = new ReactiveProperty<Gesture>();
        private ReactiveProperty<Gesture> _OnTouchDownTwoFinger = new ReactiveProperty<Gesture>();
        /// <summary>
        /// A subscriber to these sees only long taps raised after it subscribes, because a plain
        /// subject stores no earlier value.
        /// </summary>
        private ISubject<Gesture> _OnLongTap = new Subject<Gesture>();
        private ISubject<Gesture> _OnLongTapStart = new Subject<Gesture>();
        private ISubject<Gesture> _OnLongTapEnd = new Subject<Gesture>();

        public EasyTouchRx()
        {
            OnPinchIn = _OnPinchIn.ToReadOnlyReactiveProperty()
                .AddTo(_disposables);
            OnPinchOut = _OnPinchOut.ToReadOnlyReactiveProperty()
                .AddTo(_disposables);
            OnTouchDownTwoFinger = _OnTouchDownTwoFinger.ToReadOnlyReactiveProperty()
                .AddTo(_disposables);
            OnLongTap = _OnLongTap.AsObservable();
            OnBeginLongTap = _OnLongTapStart.AsObservable();
            OnEndLongTap = _OnLongTapEnd.AsObservable();

            // The static events keep a reference to this instance through these handlers until
            // Dispose removes them.
            EasyTouch.On_PinchIn += On_PinchIn;
            EasyTouch.On_PinchOut += On_PinchOut;
            EasyTouch.On_TouchDown2Fingers += On_TouchDownTwoFingers;
            EasyTouch.On_LongTap += On_LongTap;
            EasyTouch.On_LongTapStart += On_LongTapStart;
            EasyTouch.On_LongTapEnd += On_LongTapEnd;
        }

        public ReadOnlyReactiveProperty<Gesture> OnPinchIn { get; private set; }

        public ReadOnlyReactiveProperty<Gesture> OnPinchOut { get; private set; }

        public ReadOnlyReactiveProperty<Gesture> OnTouchDownTwoFinger { get; private set; }

        public IObservable<Gesture> OnLongTap { get; private set; }

        public IObservable<Gesture> OnBeginLongTap { get; private set; }

        public IObservable<Gesture> OnEndLongTap { get; private set; }

        private void On_PinchIn(Gesture gesture)
        {
            _OnPinchIn.Value = gesture;
        }

        private void On_PinchOut(Gesture gesture)
        {
            _OnPinchOut.Value = gesture;
        }

        private void On_TouchDownTwoFingers(Gesture gesture)
        {
            _OnTouchDownTwoFinger.Value = gesture;
        }

        private void On_LongTap(Gesture gesture)
        {
            _OnLongTap.OnNext(gesture);
        }

        private void On_LongTapStart(Gesture gesture)
        {
            _OnLongTapStart.OnNext(gesture);
        }

        private void On_LongTapEnd(Gesture gesture)
        {
            _OnLongTapEnd.OnNext(gesture);
        }

        public void Dispose()
        {
            // Ends the three property views first; the long-tap streams are not completed and just
            // stop receiving once the handlers below are detached.
            _disposables.Dispose();
            EasyTouch.On_PinchIn -= On_PinchIn;
            EasyTouch.On_PinchOut -= On_PinchOut;
            EasyTouch.On_TouchDown2Fingers -= On_TouchDownTwoFingers;
            EasyTouch.On_LongTap -= On_LongTap;
            EasyTouch.On_LongTapStart -= On_LongTapStart;
            EasyTouch.On_LongTapEnd -= On_LongTapEnd;
        }
    }
}
