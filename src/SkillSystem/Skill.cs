/*
 * Runs one skill object through a full play cycle. Play binds the user, allies, enemies and a time
 * source, then initializes the child target selectors and skill components. It ties child
 * animators, skeleton animations, particles and sorting orders to that time source. After an
 * optional area countdown it calls OnSkillBegin on every component. The run ends when the end
 * conditions fire or ForceStop is called. The end handler reverts stacked triggered actions, calls
 * OnSkillEnd on components in reverse order, and publishes OnSkillEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Battle;
using DRADELOR.Model;
using UniRx;
using UnityEngine;

namespace DRADELOR.SkillSystem {
  [AddComponentMenu("SkillSystem/Skill")]
  public class Skill : MonoBehaviour, ISkill {
    /// <summary>
    /// Set in the inspector. Play throws unless the first group exists and its first AND entry is
    /// non-null.
    /// </summary>
    [SerializeField, Tooltip("終了条件")] private ConditionGroup[] ORConditions;
    public int SkillID { get; private set; }
    /// <summary>
    /// 発動者
    /// </summary>
    private GameObject user;
    /// <summary>
    /// 発動者の味方
    /// </summary>
    private IEnumerable<GameObject> friends;
    /// <summary>
    /// 発動者の敵
    /// </summary>
    private IEnumerable<GameObject> enemies;
    private TargetSelector[] targets;
    private ISkillComponent[] components;
    private Subject<UniRx.Unit> onSkillEnd = new Subject<UniRx.Unit>();
    /// <summary>
    /// 再生中か
    /// </summary>
    private bool isPlaying;
    /// <summary>
    /// 操作中か
    /// </summary>
    private ReactiveProperty<bool> isControllingUnit = new ReactiveProperty<bool>(false);
    /// <summary>
    /// Filled through StackTriggeredAction during a run. A Stack enumerates newest first, so the
    /// end handler reverts actions in the reverse of the order they were triggered.
    /// </summary>
    private Stack<Action.ActionBase> triggerdActions = new Stack<Action.ActionBase> ();
    /// <summary>
    /// Set to 10 by each Play and handed out once by GetEnergyInflation. For example, a first call
    /// after Play returns 10 and a second call returns 0.
    /// </summary>
    private int energyInflation;
    /// <summary>
    /// Play resets this to false before the end stream subscribes to it. If it stayed true from a
    /// previous run, the Where filter would pass at once and the new run would end immediately.
    /// </summary>
    private ReactiveProperty<bool> forceStop = new ReactiveProperty<bool>(false);

    public bool IsPlaying {
      get {
        return isPlaying;
      }
    }
    public BattleCharacter User {
      get {
        // Looks the component up on every access. It yields null when the user has no
        // BattleCharacter, which Play and CountDown check for.
        return user.GetComponent<BattleCharacter> ();
      }
    }
    public GameObject UserGameObject {
      get {
        return user;
      }
    }
    public IEnumerable<GameObject> Friends {
      get {
        return friends;
      }
    }
    public IEnumerable<GameObject> Enemies {
      get {
        return enemies;
      }
    }
    public CharacterSkill Model { get; private set; }
    public ITime Time { get; private set; }
    public IObservable<UniRx.Unit> OnSkillEnd {
      get {
        return onSkillEnd.AsObservable ();
      }
    }
    public ReadOnlyReactiveProperty<bool> IsControllingUnit { get; private set; }

    /// <summary>
    /// Targets and components are collected once, including inactive children. Ones added to the
    /// hierarchy later are not seen by Play.
    /// </summary>
    void Awake () {
      targets = GetComponentsInChildren<TargetSelector> (true).ToArray ();
      components = GetComponentsInChildren<ISkillComponent> (true).ToArray ();
      onSkillEnd.AddTo (this);
      forceStop.AddTo (this);
      isControllingUnit.AddTo (this);
      IsControllingUnit = isControllingUnit.ToReadOnlyReactiveProperty ().AddTo (this);
    }

    public void Play (int skill_id, bool isSpecial, GameObject user, IEnumerable<GameObject> friends, IEnumerable<GameObject> enemies, bool areaVisibility, ITime time = null) {
      if (isPlaying) {
        return;
      }
      // Only the first group's first AND condition is checked. Other groups may still be empty or
      // hold null entries; the end stream leaves those out.
      if (ORConditions.Length == 0 || ORConditions [0].ANDConditions == null || ORConditions [0].ANDConditions.Length == 0 || ORConditions [0].ANDConditions [0] == null) {
        throw new Exception (gameObject.name + " Endが設定されていません");
      }
      SkillID = skill_id;
      Time = time ?? DefaultTime.Instance;
      isPlaying = true;
      forceStop.Value = false;
      isControllingUnit.Value = true;
      triggerdActions.Clear();

      this.user = user;
      this.friends = friends;
      this.enemies = enemies;
      // When the user has no BattleCharacter, Model is not reassigned and keeps whatever an
      // earlier Play set. Single throws if no entry, or more than one, has this skill_id.
      var user_obj = User;
      if (user_obj != null) {
        Model = user_obj.Status.Status.CharacterSkillList.Single(s => s.SkillID == skill_id);
      }
      energyInflation = 10;

      // Targets are initialized before components, and each group runs in hierarchy order.
      foreach (var target in targets) {
        target.Init (this);
      }
      for (int i = 0; i < components.Length; i++) {
        components [i].OnSkillInit(this);
      }

      var animators = GetComponentsInChildren<Animator>(true);
      var skeletonAnimations = GetComponentsInChildren<SkeletonAnimation>(true);
      // Each new scale is applied to every child Animator speed and SkeletonAnimation timeScale
      // until the skill ends.
      Time.localTimeScale.TakeUntil(onSkillEnd).Subscribe(timeScale => {
        for (int i = 0; i < animators.Length; i++) {
          animators [i].speed = timeScale;
        }
        for (int i = 0; i < skeletonAnimations.Length; i++) {
          skeletonAnimations [i].timeScale = timeScale;
        }
      }).AddTo(this);
      // Select is lazy, so missing ParticleSimulators are added while the loop below runs. Later
      // plays find the existing ones.
      var particleSimulators = GetComponentsInChildren<ParticleSystem>(true).Select(ps => Util.GetOrAddComponent<ParticleSimulator>(ps.gameObject));
      foreach (var particleSimulator in particleSimulators) {
        particleSimulator.SetTime (Time);
      }
      var sortingOrderControllers = GetComponentsInChildren<SortingOrderController>(true);
      // Like the speed updates, this subscription ends with the run, so replays do not pile it up.
      Time.sortingLayer.TakeUntil(onSkillEnd).Subscribe (layer => {
        for (int i = 0; i < sortingOrderControllers.Length; i++) {
          sortingOrderControllers[i].SortingLayerName = layer;
        }
      }).AddTo(this);

      // Only the first Area found in the hierarchy is used.
      var area = GetComponentsInChildren<Area>(true).FirstOrDefault ();
      IObservable<UniRx.Unit> run = null;
      // Without a countdown, Observable.Return emits synchronously, so OnSkillBegin runs before
      // Play returns.
      if (areaVisibility && area != null && 0 < area.displayTime) {
        run = Observable.FromCoroutine<UniRx.Unit> ((observer, token) => CountDown (observer, token, area));
      } else {
        run = Observable.Return (UniRx.Unit.Default);
      }
      // Kept so the end handler can cancel a countdown still running. A skill that ends early then
      // never calls OnSkillBegin.
      var countDownDisposable = run.Subscribe (_ => {
        // 独自処理開始
        for (int i = 0; i < components.Length; i++) {
          components [i].OnSkillBegin ();
        }
      }).AddTo (this);

      // The skill ends when any OR group has every one of its AND conditions fire (Zip waits for
      // all), or when ForceStop is called. Groups without an array and unset entries are left out.
      // Take(1) makes the end sequence run once per Play.
      Observable.Merge (
        Observable.Merge (
          ORConditions.Where (ends => ends.ANDConditions != null).Select (ends => Observable.Zip (ends.ANDConditions.Where (end => end != null).Select (end => end.OnEnd)).AsUnitObservable ())
        ),
        forceStop.Where(a => a).AsUnitObservable()
      ).Take (1).Subscribe (_ => {
        // 終了
        countDownDisposable.Dispose ();
        foreach (var action in triggerdActions) {
          action.Revert();
        }
        triggerdActions.Clear ();
        // Components are ended in the reverse of their init and begin order.
        for (int i = components.Length - 1; 0 <= i; i--) {
          components [i].OnSkillEnd ();
        }
        isPlaying = false;
        isControllingUnit.Value = false;
        // isPlaying and isControllingUnit are cleared before subscribers are notified, so they can
        // call Play again from the handler.
        onSkillEnd.OnNext (UniRx.Unit.Default);
      }).AddTo (this);
    }

    /// <summary>
    /// Shows the area and plays a countdown effect that follows the user, or the origin when there
    /// is no user. It waits for the effect to finish, then hides and stops both. It emits once only
    /// if not cancelled.
    /// </summary>
    private System.Collections.IEnumerator CountDown(IObserver<UniRx.Unit> observer, CancellationToken token, Area area) {
      // カウントダウン
      area.Show ();
      var effect = EffectManager.Instance.GetEffectInstance ("PrefabBattleEffect/CountDownText", true) as CountDown;
      effect.hideTime = area.displayTime;
      effect.target = User != null ? (ITrackableTarget)User : new DummyTrackableTarget ();
      EffectManager.Instance.PlayEffect (effect);
      yield return effect.OnFinished.Take (1).StartAsCoroutine (token);
      area.Hide ();
      EffectManager.Instance.StopEffect (effect);
      // A cancelled run emits nothing, so OnSkillBegin is skipped.
      if (token.IsCancellationRequested) {
        yield break;
      }
      observer.OnNext (UniRx.Unit.Default);
      observer.OnCompleted ();
    }

    /// <summary>
    /// Actions offered while no skill is playing are dropped and will never be reverted.
    /// </summary>
    public void StackTriggeredAction(Action.ActionBase action) {
      if (isPlaying) {
        triggerdActions.Push (action);
      }
    }

    /// <summary>
    /// Ignored when idle, so no stale true value can end the next run.
    /// </summary>
    public void ForceStop() {
      if (isPlaying) {
        forceStop.Value = true;
      }
    }

    /// <summary>
    /// Flattens every selector's objects and removes duplicates, so an object chosen by two
    /// selectors appears once.
    /// </summary>
    public IEnumerable<GameObject> GetTargets () {
      return targets.SelectMany (target => target).Distinct();
    }

    public int GetEnergyInflation () {
      var result = energyInflation;
      energyInflation = 0;
      return result;
    }

    [Serializable]
    public class ConditionGroup {
      public End[] ANDConditions;
    }

    /// <summary>
    /// Stands in for a user without a BattleCharacter: it sits at the origin, is not flipped and
    /// has scale 1.
    /// </summary>
    private class DummyTrackableTarget : ITrackableTarget {
      public UnityEngine.Vector3 GetPosition (TrackingPivot pivot) {
        return UnityEngine.Vector3.zero;
      }
      public bool FlipX {
        get {
          return false;
        }
      }
      public float Scale {
        get {
          return 1f;
        }
      }
    }

    /// <summary>
    /// Clears the stack without reverting the actions.
    /// </summary>
    void OnDestroy () {
      triggerdActions.Clear ();
    }
  }
}
