/*
 * Shows an effect GameObject for hideTime seconds of a supplied game clock, then hides it and
 * emits itself on OnFinished. Play links the clock's local time scale to every child Animator's
 * speed and its sorting layer to the SortingOrderController, hands the clock to each
 * ParticleSimulator, and starts PlayCoroutine. The three subscriptions share one
 * CompositeDisposable in playDisposable, which Play, Stop and OnDestroy dispose. Awake collects
 * children once, inactive ones included, so children added later are not driven.
 */
using System;
using System.Collections;
using UnityEngine;
using UniRx;
using DG.Tweening;
using System.Linq;

namespace DRADELOR.Battle {

public class BattleEffect : MonoBehaviour, IBattleEffect {

  /// <summary>
  /// When false, the effect never ends by itself and runs until Stop, a new Play or destruction.
  /// </summary>
  [Tooltip("自動消去を使うかどうか")]
  [SerializeField]
  public bool hasTime = true;

  /// <summary>
  /// Measured in the clock's deltaTime, so a slowed clock keeps the effect on screen longer.
  /// </summary>
  [Tooltip("自動で消去する時間")]
  [SerializeField]
  public float hideTime;

  private Subject<IBattleEffect> onFinished = new Subject<IBattleEffect>();

  private IDisposable playDisposable;
  /// <summary>
  /// Set by OnDestroy so that Stop and a cancelled coroutine no longer touch the disposed subject
  /// or the GameObject.
  /// </summary>
  private bool destroyed;
  private SortingOrderController controller;
  private ParticleSimulator[] particles;
  private Animator[] animators;

  public IObservable<IBattleEffect> OnFinished {
    get {
      return onFinished.AsObservable();
    }
  }

  /// <summary>
  /// True from the coroutine's start until it ends or is stopped; tracking subclasses skip
  /// positioning while false.
  /// </summary>
  protected bool playing {
    get;
    private set;
  }

  protected virtual void Awake() {
    controller = gameObject.GetOrAddComponent<SortingOrderController>();
    particles = GetComponentsInChildren<ParticleSystem>(true)
      .Select(ps => ps.gameObject.GetOrAddComponent<ParticleSimulator>())
      .ToArray();
    animators = GetComponentsInChildren<Animator>(true);
  }

  /// <summary>
  /// A second Play restarts the effect: disposing the old run cancels its coroutine before the new
  /// one begins.
  /// </summary>
  public void Play(ITime time) {
    if (playDisposable != null) {
      playDisposable.Dispose();
      playDisposable = null;
    }

    // TakeUntil ends these links at the first finish signal even if playDisposable is never
    // disposed.
    var timeDisposable = time.localTimeScale
      .TakeUntil(onFinished)
      .Subscribe(timeScale => {
        foreach (var animator in animators) {
          animator.speed = timeScale;
        }
      });

    var layerDisposable = time.sortingLayer
      .TakeUntil(onFinished)
      .Subscribe(layer => {
        controller.SortingLayerName = layer;
      });

    foreach (var particle in particles) {
      particle.SetTime(time);
    }

    // The coroutine emits once on its natural end, and that value becomes the finish signal.
    var playCoroutineDisposable = Observable.FromCoroutine<Unit>((observer, token) => PlayCoroutine(observer, token, time)).Subscribe(_ => {
      onFinished.OnNext(this);
    });

    playDisposable = new CompositeDisposable(timeDisposable, layerDisposable, playCoroutineDisposable);
  }

  /// <summary>
  /// A cancelled coroutine never reaches its observer, so Stop emits the finish signal itself.
  /// </summary>
  public void Stop() {
    if (!playing) {
      return;
    }
    if (playDisposable != null) {
      playDisposable.Dispose();
      playDisposable = null;
    }
    if (!destroyed) {
      onFinished.OnNext(this);
    }
  }

  protected virtual IEnumerator PlayCoroutine(IObserver<Unit> observer, CancellationToken token, ITime time) {
    playing = true;
    gameObject.SetActive(true);
    var elapsed = 0f;
    // With hideTime 2 and a steady deltaTime of 0.5, elapsed runs 0.5, 1, 1.5, 2 and the loop ends
    // after four frames.
    while (!hasTime || elapsed < hideTime) {
      yield return null;
      elapsed += time.deltaTime;
      if (token.IsCancellationRequested) {
        // Only Stop leaves playDisposable null: a run cancelled by a new Play leaves the new run
        // shown and playing. The GameObject may already be gone when OnDestroy follows a Stop, so
        // SetActive is skipped then.
        if (playDisposable == null) {
          if (!destroyed) {
            gameObject.SetActive(false);
          }
          playing = false;
        }
        yield break;
      }
    }
    gameObject.SetActive(false);
    playing = false;
    observer.OnNext(Unit.Default);
    observer.OnCompleted();
  }

  void OnDestroy() {
    destroyed = true;
    if (playDisposable != null) {
      playDisposable.Dispose();
    }
    onFinished.Dispose();
  }

  GameObject IBattleEffect.gameObject {
    get {
      return gameObject;
    }
  }
}
}
