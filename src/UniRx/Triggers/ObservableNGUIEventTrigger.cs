/*
 * NGUI sends OnPress and OnDrag as messages to this object, and each one pushes a new, empty
 * NGUIEventData into its subject. OnDestroy completes all three so subscribers end with the
 * object. The subjects do not replay, so only subscribers present at the time see an event.
 */
using System;
using UnityEngine;

namespace UniRx.Triggers {
    /// <summary>
    /// NGUI 的指针事件数据 (UICamera 发送 OnPress / OnDrag 消息时产生)
    /// </summary>
    public class NGUIEventData {
    }

    /// <summary>
    /// 将 NGUI 发送到本 GameObject 的 OnPress / OnDrag 消息转换为流
    /// </summary>
    public class ObservableNGUIEventTrigger : MonoBehaviour {
        Subject<NGUIEventData> onPointerDown = new Subject<NGUIEventData>();
        Subject<NGUIEventData> onPointerUp = new Subject<NGUIEventData>();
        Subject<NGUIEventData> onDrag = new Subject<NGUIEventData>();

        void OnPress(bool isPressed) {
            (isPressed ? onPointerDown : onPointerUp).OnNext(new NGUIEventData());
        }

        /// <summary>
        /// The drag delta is not passed on; subscribers learn only that a drag step happened.
        /// </summary>
        void OnDrag(Vector2 delta) {
            onDrag.OnNext(new NGUIEventData());
        }

        void OnDestroy() {
            onPointerDown.OnCompleted();
            onPointerUp.OnCompleted();
            onDrag.OnCompleted();
        }

        public IObservable<NGUIEventData> OnPointerDownAsObservable() {
            return onPointerDown;
        }

        public IObservable<NGUIEventData> OnPointerUpAsObservable() {
            return onPointerUp;
        }

        public IObservable<NGUIEventData> OnDragAsObservable() {
            return onDrag;
        }
    }
}
