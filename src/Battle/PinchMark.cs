/*
 * Shows its children while the tracked character is alive with HP below 35% of max HP, or whenever
 * forceShow is set.
 */
using UnityEngine;
using UniRx;

namespace DRADELOR.Battle {
public class PinchMark : TrackingBattleEffect {
  [SerializeField]
  private GameObject children;

  /// <summary>
  /// Hides the base target; the setter writes both, so base tracking follows the same character.
  /// </summary>
  public new BattleCharacter target {
    get {
      return mTarget;
    }
    set {
      mTarget = value;
      base.target = value;
    }
  }

  public bool forceShow {
    get;
    set;
  }

  private BattleCharacter mTarget;

  protected void Update() {
    if (target != null) {
      // With MaxHp 100 the mark shows at HP 34 and hides at HP 35.
      var show = forceShow || (!target.Status.IsDead.Value && target.Status.HP.Value < (target.Status.MaxHp.Value*0.35f));
      if (show != children.activeSelf) {
        children.SetActive(show);
      }
    }
  }
}
}
