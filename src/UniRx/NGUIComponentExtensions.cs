/*
 * Extension methods that connect NGUI widgets to UniRx streams. The three SubscribeToText
 * overloads push each value from a stream into a label's text. Button and slider events come
 * through AsObservable, which turns a List<EventDelegate> into a stream. The long-press stream is
 * built from pointer events on an event-trigger component, and scroll-view stops are adapted with
 * Observable.FromEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx.Triggers;
using DRADELOR;
using DRADELOR.Model;
using DRADELOR.Tutorial;
using UniRx;

namespace UniRx {
    public static class NGUIComponentExtensions {
        /// <summary>
        /// 绑定字符串数据到 UILabel 上
        /// </summary>
        /// <param name="text">UILabel</param>
        public static IDisposable SubscribeToText(this IObservable<string> source, UILabel text) {
            return source.Subscribe(x => text.text = x);
        }

        /// <summary>
        /// 绑定领域模型中的数据到 UILabel 上
        /// </summary>
        /// <typeparam name="T"> 自定义封装的领域模型的类型，如：string SimpleReactiveProperty<int>, SimpleReactiveProperty<Value> 等</typeparam>
        /// <param name="text">UILabel</param>
        public static IDisposable SubscribeToText<T>(this IObservable<T> source, UILabel text) {
            return source.Subscribe(x => text.text = x.ToString());
        }

        /// <summary>
        /// 绑定领域模型中的数据到 UILabel 上, 可选择指定的数据列表中的单个数据
        /// </summary>
        /// <typeparam name="T"> 自定义封装的领域模型的类型，如：string SimpleReactiveProperty<int>, SimpleReactiveProperty<Value> 等</typeparam>
        /// <param name="text">UILabel</param>
        /// <param name="selector">该领域模型类型的一个属性成员，通过该属性成员从该领域模型中取出指定的数据</param>
        public static IDisposable SubscribeToText<T>(this IObservable<T> source, UILabel text, Func<T, string> selector) {
            // The selector decides what the label shows; for example, x => x.Name would display
            // only that field of each value.
            return source.Subscribe(x => text.text = selector(x));
        }

        /// <summary>
        /// 按钮点击触发
        /// </summary>
        /// <param name="button">UIButton</param>
        public static IObservable<Unit> OnClickAsObservable(this UIButton button) {
            return button.onClick.AsObservable();
        }

        /// <summary>
        /// 按钮按压
        /// </summary>
        /// <param name="button">UIButton</param>
        public static IObservable<Unit> OnPressTapAsObservable(this UIButton button) {
            return button.onPress.AsObservable();
        }

        /// <summary>
        /// 按钮长按
        /// </summary>
        /// <param name="button">UIButton</param>
        public static IObservable<Unit> OnLongTapAsObservable(this UIButton button) {
            // The trigger component is attached on first use and reused after that, so repeated
            // calls share one set of pointer events.
            var eventTrigger = Util.GetOrAddComponent<ObservableNGUIEventTrigger>(button.gameObject);
            // A press emits only when tutorial mode is off and no unlock entry needs guiding, and
            // only if the pointer stays down for 300 ms without a release or drag. For example,
            // holding for 500 ms emits at 300 ms, while releasing at 200 ms emits nothing. Take(1)
            // ends each attempt, and Repeat resubscribes so the next press is detected.
            return eventTrigger.OnPointerDownAsObservable()
                .Where<NGUIEventData>(_ => !TutorialStatus.IsTutorialMode && LocalUser.Instance.UserUnlockList.All(unlock => !unlock.IsNeedToGuide()))
                .Delay(TimeSpan.FromMilliseconds(300))
                .TakeUntil(eventTrigger.OnPointerUpAsObservable())
                .TakeUntil(eventTrigger.OnDragAsObservable())
                .Take(1)
                .Repeat()
                .AsUnitObservable();
        }

        /// <summary>
        /// 滑动条数值改变
        /// </summary>
        /// <param name="slider">UISlider</param>
        public static IObservable<float> OnValueChangeAsObservable(this UISlider slider) {
            // The onChange notification carries no value, so the slider's current value is read
            // when it fires.
            return slider.onChange.AsObservable().Select(_ => slider.value);
        }

        public static IObservable<Unit> AsObservable(this List<EventDelegate> events)
        {
            return Observable.Create<Unit>(observer=>
            {
                // Each subscriber gets its own callback, so several subscribers can listen to the
                // same list at once.
                EventDelegate.Callback onClick = () =>  observer.OnNext(Unit.Default);
                EventDelegate.Add(events, onClick);  
                // Disposing removes only this subscriber's callback and leaves the others in
                // place.
                return Disposable.Create(()=>EventDelegate.Remove(events, onClick));
            });
        }

        public static IObservable<Unit> OnStoppedMovingAsObservable(this UIScrollView scrollView)
        {
            // The conversion lambda wraps the parameterless scroll-view delegate so that it emits
            // Unit.Default.
            return Observable.FromEvent<UIScrollView.OnDragNotification, Unit>(
                h => () => h(Unit.Default),
                h => scrollView.onStoppedMoving += h,
                h => scrollView.onStoppedMoving -= h);
        }
    }
}
