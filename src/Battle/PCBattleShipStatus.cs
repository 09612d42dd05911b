/*
 * Charges a ship's special skill from battle time. Once installed on a character, it counts each
 * value the current wave's remaining-time stream emits, and once the timer has passed
 * ChargeDuration it turns that into one stored charge. Charging stops permanently after
 * MaxChargeCount charges in total. A stored charge allows the special skill unless the charge is
 * ignored, and each use spends one. SetChargedCountForcibly overwrites all three counters
 * directly.
 */
using DRADELOR.Model;
using UniRx;
using UnityEngine;

namespace DRADELOR.Battle
{
    public class PCBattleShipStatus : AbstractBattleShipStatus
    {
        public readonly int ChargeDuration = 30;
        const int MaxChargeCount = 1;

        public PCBattleShipStatus(Ship status, bool isFriend)
            : base(status, isFriend)
        {
            ChargeCount = chargeCount.ToReadOnlyReactiveProperty();
            ChargeTimer = chargeTimer.ToReadOnlyReactiveProperty();
        }

        const int MaxPoolCount = 1;

        public ReadOnlyReactiveProperty<int> ChargeCount { get; private set; }
        private readonly ReactiveProperty<int> chargeCount = new ReactiveProperty<int>(0);
        public ReadOnlyReactiveProperty<int> ChargeTimer { get; private set; }
        private readonly ReactiveProperty<int> chargeTimer = new ReactiveProperty<int>(0);

        /// <summary>
        /// 己方角色已出现的总SP蓄力次数（必须小于最大SP蓄力次数）
        /// </summary>
        private int chargedCount = 0;

        public override void OnInstall(BattleCharacter character)
        {
            base.OnInstall(character);

            // Distinct drops repeats of the same timer, and Switch follows only the newest timer's
            // Remaining stream, so a new wave restarts the count source rather than adding a
            // second one. The subscription ends with the character through AddTo.
            BattleManager.Instance.CurrentBattleWave
                         // 监视剩余时间
                         .Where(wave => wave != null)
                         .Select(wave => wave.Timer)
                         .Distinct()
                         .Select(timer => timer.Remaining)
                         .Switch()
                         // 在可充能的情况下执行充能动作
                         .TakeWhile(_ => chargedCount < MaxChargeCount)
                         .Subscribe(waveRemainingTime =>
                         {
                             // While a charge is held, the timer does not advance.
                             if (chargeCount.Value < MaxPoolCount)
                             {
                                 // Starting from 0, emissions 1 to 30 raise the timer to 30, and
                                 // the 31st emission converts it into a charge.
                                 if (chargeTimer.Value < ChargeDuration)
                                 {
                                     chargeTimer.Value++;
                                 }
                                 else
                                 {
                                     chargeCount.Value++;
                                     chargeTimer.Value = 0;
                                     chargedCount++;
                                 }
                             }
                         })
                         .AddTo(character);
        }

        public override bool CanUseSpecialSkill(bool ignoreCharge)
        {
            return (ignoreCharge || 0 < ChargeCount.Value)
                   && base.CanUseSpecialSkill(ignoreCharge);
        }

        public override bool UseSpecialSkill(bool ignoreCharge)
        {
            if (CanUseSpecialSkill(ignoreCharge))
            {
                if (!ignoreCharge)
                {
                    chargeCount.Value -= 1;
                }

                return true;
            }

            return false;
        }

        public void SetChargedCountForcibly(int count)
        {
            // Sets the total and the pool to the same count, which may exceed MaxPoolCount.
            chargedCount = count;
            chargeTimer.Value = 0;
            chargeCount.Value = count;
        }

        public override void Dispose()
        {
            base.Dispose();

            // The read-only views are disposed before the properties they wrap.
            ChargeCount.Dispose();
            ChargeTimer.Dispose();
            chargeCount.Dispose();
            chargeTimer.Dispose();
        }
    }
}
