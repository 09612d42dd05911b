/*
 * Binds the battle HUD icons to friendly units and the friendly ship once the scene reports it is
 * initialized. Each unit added to the in-battle list enables one icon and hooks its click and
 * swipes. A click requests the unit's special skill, and a swipe sets its position, each only when
 * the battle state, pause state and function locks allow it. The ship icon follows the current
 * ship, and its energy gauge hides while ship skills are locked. Every subscription is tied to
 * this component's lifetime through AddTo(this).
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using DRADELOR.Battle.UI;

namespace DRADELOR.Battle
{
    public class FriendIconPresenter : MonoBehaviour, IEventSystemHandler, DRADELOR.CustomEvent.ISceneInitializedHandler
    {
        [SerializeField]
        FriendUnitIcon[] icons;
        [SerializeField]
        FriendShipIcon  shipIcon;

        public void OnSceneInitialized()
        {
            BattleManager.Instance.InBattleFriendUnits.OnAdd.Subscribe((unit) =>
            {
                // The icon is picked from the end of the array: with 5 icons, Order 1 takes
                // icons[4] and Order 5 takes icons[0]. An Order of 0, or one above the array
                // length, falls outside the array.
                var icon = this.icons[icons.Length - unit.Status.Order];
                icon.gameObject.SetActive(true);
                icon.Unit.Value = unit;
                // SP発動ボタンが押されたら、発動リクエスト
                icon.OnClicked
                    .Where(_ => BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.InBattle)
                    .Where(_ => !TimeManager.Instance.Paused.Value)
                    .Where(_ =>
                    {
                        // Orders 1 to 5 each check their own lock. Any other order reaches the
                        // final return and is never blocked here.
                        switch (unit.Status.Order)
                        {
                            case 1: return !(BattleFunction.UseSpecialSkillOrder1.IsLocked().Value);
                            case 2: return !(BattleFunction.UseSpecialSkillOrder2.IsLocked().Value);
                            case 3: return !(BattleFunction.UseSpecialSkillOrder3.IsLocked().Value);
                            case 4: return !(BattleFunction.UseSpecialSkillOrder4.IsLocked().Value);
                            case 5: return !(BattleFunction.UseSpecialSkillOrder5.IsLocked().Value);
                        }
                        return true;
                    })
                    .Subscribe(_ => unit.RequestSpecialSkill())
                    .AddTo(this);

                // 前衛へ
                icon.OnSwipeUp
                    .Where(_ => BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.InBattle || BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.ChangeToNextWave)
                    .Where(_ => !BattleFunction.ChangePosition.IsLocked().Value)
                    .Where(_ => !TimeManager.Instance.Paused.Value)
                    .Subscribe(_ =>
                    {
                        // Setting the reactive position value is the whole request; the sound
                        // plays after it is set.
                        unit.Status.Position.Value = BattlePosition.Forward;
                        SoundManager.Instance.PlaySE("20010");
                    })
                    .AddTo(this);

                // 後衛へ
                icon.OnSwipeDown
                    .Where(_ => BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.InBattle || BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.ChangeToNextWave)
                    .Where(_ => !BattleFunction.ChangePosition.IsLocked().Value)
                    .Where(_ => !TimeManager.Instance.Paused.Value)
                    .Subscribe(_ =>
                    {
                        unit.Status.Position.Value = BattlePosition.Backward;
                        SoundManager.Instance.PlaySE("20010");
                    })
                    .AddTo(this);
            }).AddTo(this);

            // ゲウルムスキル発動制限を受けた場合
            BattleFunction.UseShipSpecialSkill.IsLocked().Subscribe(locked =>
            {
                // The gauge shows exactly when the lock is off, and it follows every later change
                // of the lock.
                this.shipIcon.SetEnergyGaugeVisibility(!locked);
            })
            .AddTo(this);

            // Null ships are filtered out. Each non-null ship adds a click subscription that ends
            // when the ship changes, so only the current ship is wired to the click.
            BattleManager.Instance.InBattleFriendShip.BattleShip
                .Where(ship => ship != null)
                .Subscribe(ship =>
                {
                    // The ship is bound to the icon before its click is wired, so the icon always
                    // shows the ship that clicks will fire for.
                    this.shipIcon.Ship.Value = ship;
                    // SP発動ボタンが押されたら、発動リクエスト
                    this.shipIcon.OnClicked
                        .Where(_ => BattleManager.Instance.CurrentState.Value == BattleManager.BattleState.InBattle)
                        .Where(_ => !BattleFunction.UseShipSpecialSkill.IsLocked().Value)
                        .Where(_ => !TimeManager.Instance.Paused.Value)
                        .TakeUntil(BattleManager.Instance.InBattleFriendShip.BattleShip.Where(other => other != ship))
                        .Subscribe(_ => ship.RequestSpecialSkill())
                        .AddTo(this);
                })
                .AddTo(this);
        }
    }

}
