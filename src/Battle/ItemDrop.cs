/*
 * Animates a dropped item: it hops sideways from a world point, waits, then flies to the world
 * point under a given screen point. Init must supply the start, the screen target and the camera
 * before Play. The whole sequence is one Rx chain held in disposable; its Finally hides the
 * container whether the chain completes or is disposed, and only a completed flight emits
 * OnFinished.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UniRx;

namespace DRADELOR.Battle {
public class ItemDrop : MonoBehaviour, IBattleEffect {

  [SerializeField]
  private float speed;

  [SerializeField]
  private Transform myTransform;
  [SerializeField]
  private Transform container;

  private Vector3 from;
  private Vector3 screenDestination;
  private Camera mainCamera;

  /// <summary>
  /// The running drop chain; Play and OnDestroy dispose it so at most one run moves the transform.
  /// </summary>
  private IDisposable disposable;

  private Subject<IBattleEffect> onFinished = new Subject<IBattleEffect>();

  public IObservable<IBattleEffect> OnFinished {
    get;
    private set;
  }

  void Awake() {
    OnFinished = onFinished.AsObservable();
    container.gameObject.SetActive(false);
  }

  public void Init(Vector3 from, Vector3 screenDestination, Camera mainCamera) {
    this.from = from;
    this.screenDestination = screenDestination;
    this.mainCamera = mainCamera;
  }

  public void Play(ITime time) {
    if (disposable != null) {
      disposable.Dispose();
    }
    myTransform.transform.position = from;
    container.gameObject.SetActive(true);

    // The hop lands anywhere from 4 units left to 4 units right of the start, at the same height.
    var offsetX = UnityEngine.Random.Range(-4f, 4f);
    var destination = new Vector3(from.x + offsetX, from.y, from.z);
    // Hop sideways by up to 4 units in 0.8 seconds, wait one second, then fly to the screen point,
    // all on the given clock.
    disposable = myTransform.ParabolicMove2D(destination, Vector2.zero, 0.8f, time)
      .Delay(TimeSpan.FromSeconds(1), time.scheduler)
      .SelectMany(_ => Observable.FromCoroutine<Unit>((observer, token) => MoveTo(observer, token, screenDestination, time)))
      .Finally(() => {
        container.gameObject.SetActive(false);
      })
      .Subscribe(_ => {
        onFinished.OnNext(this);
      });
  }

  /// <summary>
  /// Disposing the chain hides the container through Finally but skips Subscribe, so the finish
  /// signal is sent here.
  /// </summary>
  public void Stop() {
    if (disposable != null) {
      disposable.Dispose();
    }
    onFinished.OnNext(this);
  }

  /// <summary>
  /// Moves toward the target each frame by time.deltaTime times speed times Easing.EaseInQuint of
  /// elapsed t; for example deltaTime 0.02, speed 10 and an easing value of 0.5 give a step of 0.1
  /// units.
  /// </summary>
  private IEnumerator MoveTo(IObserver<Unit> observer, CancellationToken token, Vector3 sp, ITime time) {
    var t = 0f;
    while (true) {
      if (token.IsCancellationRequested) {
        yield break;
      }
      // Resolved every frame, so the item follows the screen point even while the camera moves.
      var wp = mainCamera.ScreenToWorldPoint(sp);
      // Keeps the item on its starting depth instead of the depth that ScreenToWorldPoint derives
      // from sp.z.
      wp.z = from.z;
      var delta = wp - myTransform.position;
      var moveSpeed = time.deltaTime * speed * Easing.EaseInQuint(t, 0f, 1f, 0.7f);
      // Snaps onto the target once the remaining distance is shorter than one step, so the item
      // never overshoots.
      if (delta.magnitude < moveSpeed) {
        myTransform.position = wp;
        break;
      }
      myTransform.position += delta.normalized * moveSpeed;
      yield return null;
      t += time.deltaTime;
    }
    observer.OnNext(Unit.Default);
    observer.OnCompleted();
  }

  void OnDestroy() {
    if (disposable != null) {
      disposable.Dispose();
    }
  }

  GameObject IBattleEffect.gameObject {
    get {
      return this.gameObject;
    }
  }
}
}
