/*
 * Each LateUpdate while playing, puts the effect at the target's pivot point plus the position
 * offset, after the target has moved that frame. When invertByTargetScale is set and the target is
 * flipped, the x offset and x scale are mirrored; applyTargetScale multiplies both axes by
 * target.Scale.
 */
using UnityEngine;
using UniRx;

namespace DRADELOR.Battle {
public class TrackingBattleEffect : BattleEffect {

  [Tooltip("targetのどの位置を追跡するか")]
  [SerializeField]
  public TrackingPivot Pivot = TrackingPivot.Bottom;

  [Tooltip("追跡対象のX方向スケールをエフェクトのスケールに反映させるかどうか")]
  [SerializeField]
  private bool applyTargetScale;

  [SerializeField]
  private Vector3 position;

  [Tooltip("監視対象のtargetのワールド座標系Y軸回転が90度を超えていたら、x方向座標を反転する")]
  [SerializeField]
  private bool invertByTargetScale;

  private Transform myTransform;

  public ITrackableTarget target {
    get;
    set;
  }

  protected override void Awake() {
    base.Awake();
    myTransform = transform;
  }

  void LateUpdate() {
    if (!playing || target == null) {
      return;
    }

    var directionX = (!invertByTargetScale || !target.FlipX ? 1 : -1);
    var directionY = (!invertByTargetScale || !target.FlipX ? 1 : -1);
    var scale = !applyTargetScale ? 1f : target.Scale;
    // With offset (1, 2, 0) and a flipped target under invertByTargetScale, the effect sits at
    // pivot plus (-1, 2, 0).
    myTransform.position = target.GetPosition(Pivot) + new Vector3(directionX*position.x, position.y, position.z);
    myTransform.localScale = new Vector3(directionY*scale, scale, 1f);
  }
}
}
