/*
 * Extension methods that map game enums to data: a deck lookup on the local user, stage-type flags
 * and per-stage display and motion options, an environmental multiplier, abnormal states to battle
 * types and resistance objects, and knockback distances. Each one is a switch over its enum.
 * Unlisted values fall back to a default, except that GetStateType returns null and
 * GetResistanceState throws. A new enum member should be checked against every switch, since the
 * fallbacks apply without any warning.
 */
namespace DRADELOR {
    using System;
    using DRADELOR.Battle;
    using DRADELOR.Model;
    // ReSharper disable once RedundantUsingDirective
    using UnityEngine;

    /// <summary>デッキ番号の拡張メソッド。</summary>
    public static class DeckNoExtensions {
        /// <summary>デッキ番号の拡張メソッド。ローカルユーザーから指定番号のユーザーデッキを取得。</summary>
        /// <param name="deckNo">ローカルユーザーから持ってくるデッキ番号。</param>
        /// <returns>指定番号のユーザーデッキ。</returns>
        public static UserDeck GetDeck(this DeckNo deckNo) {
            // Reads LocalUser.Instance on every call, so the deck reflects the local user's
            // current deck list; nothing is cached here.
            return LocalUser.Instance.UserDeckList[deckNo];
        }
    }

    /// <summary>
    /// StageTypeExtensions and StageTypeExtension both extend StageType and differ by one letter in
    /// their names. HasGround counts Arena as having ground, even though its name does not say so.
    /// </summary>
    public static class StageTypeExtensions {
        public static bool HasGround(this StageType stageType) {
            // Starting at false means AirWithoutGround, UnderwaterWithoutGround,
            // SpaceWithoutGround and any new member all report no ground.
            var result = false;

            switch (stageType) {
                case StageType.Ground:
                case StageType.AirWithGround:
                case StageType.UnderwaterWithGround:
                case StageType.SpaceWithGround:
                case StageType.Arena:
                    result = true;
                    break;
            }

            return result;
        }
    }

    public static class EnvironmentalSuitabilityExtensions {
        /// <summary>
        /// Returns a multiplier: Good 1.1, Normal 1, Bad 0.9, Impossible 0. For example, 200 scaled
        /// by it becomes 220, 200, 180 or 0. 1.1f is not exact in float, so products may come out
        /// slightly off. An unknown value acts as Normal.
        /// </summary>
        public static float GetRate(this EnvironmentalSuitability suitability) {
            switch (suitability) {
                case EnvironmentalSuitability.Impossible:
                    return 0f;
                case EnvironmentalSuitability.Good:
                    return 1.1f;
                case EnvironmentalSuitability.Normal:
                    return 1f;
                case EnvironmentalSuitability.Bad:
                    return 0.9f;
                default:
                    return 1f;
            }
        }
    }

    public static class StageTypeExtension {
        /// <summary>
        /// The underwater and space pairs collapse to one environment each, whether or not they
        /// have ground. Ground maps to itself, and the air types and Arena fall through to Default.
        /// </summary>
        public static StageEnvironmentType GetStageEnvironmentType(this StageType stageType) {
            switch (stageType) {
                case StageType.UnderwaterWithGround:
                case StageType.UnderwaterWithoutGround:
                    return StageEnvironmentType.Underwater;
                case StageType.SpaceWithGround:
                case StageType.SpaceWithoutGround:
                    return StageEnvironmentType.Space;
                case StageType.Ground:
                    return StageEnvironmentType.Ground;
            }

            return StageEnvironmentType.Default;
        }

        /// <summary>
        /// Ground and SpaceWithGround get Auto, and the air types and SpaceWithoutGround always
        /// show the vernier. Both underwater types always hide it, and Arena reaches Auto through
        /// the fallback.
        /// </summary>
        public static VernierVisibilityOption GetVernierVisibilityOption(this StageType stageType) {
            switch (stageType) {
                case StageType.Ground:
                case StageType.SpaceWithGround:
                    return VernierVisibilityOption.Auto;
                case StageType.AirWithGround:
                case StageType.AirWithoutGround:
                case StageType.SpaceWithoutGround:
                    return VernierVisibilityOption.ShowAlways;
                case StageType.UnderwaterWithGround:
                case StageType.UnderwaterWithoutGround:
                    return VernierVisibilityOption.HideAlways;
            }

            return VernierVisibilityOption.Auto;
        }

        /// <summary>
        /// Every type with ground except AirWithGround shows shadows; AirWithGround and all types
        /// without ground hide them. Arena shows shadows through the fallback.
        /// </summary>
        public static ShadowVisibilityOption GetShadowVisibilityOption(this StageType stageType) {
            switch (stageType) {
                case StageType.Ground:
                case StageType.UnderwaterWithGround:
                case StageType.SpaceWithGround:
                    return ShadowVisibilityOption.ShowAlways;
                case StageType.AirWithGround:
                case StageType.AirWithoutGround:
                case StageType.UnderwaterWithoutGround:
                case StageType.SpaceWithoutGround:
                    return ShadowVisibilityOption.HideAlways;
            }

            return ShadowVisibilityOption.ShowAlways;
        }

        /// <summary>
        /// This uses the same grouping as GetShadowVisibilityOption: types that show shadows get
        /// Auto, and those that hide them always use the vernier. Keep the two switches in step
        /// when stage types change.
        /// </summary>
        public static MovingMotionControlOption GetMovingMotionControlOption(this StageType stageType) {
            switch (stageType) {
                case StageType.Ground:
                case StageType.UnderwaterWithGround:
                case StageType.SpaceWithGround:
                    return MovingMotionControlOption.Auto;
                case StageType.AirWithGround:
                case StageType.AirWithoutGround:
                case StageType.UnderwaterWithoutGround:
                case StageType.SpaceWithoutGround:
                    return MovingMotionControlOption.VernierAlways;
            }

            return MovingMotionControlOption.Auto;
        }
    }

    public static class AbnormalStateExtensions {
        /// <summary>
        /// Eleven states map to their battle types. Any other value returns null, so callers must
        /// check the result before using it.
        /// </summary>
        public static Type GetStateType(this AbnormalState state) {
            switch (state) {
                case AbnormalState.Stun:
                    return typeof(Stun);
                case AbnormalState.Sleep:
                    return typeof(Sleep);
                case AbnormalState.Confusion:
                    return typeof(Confusion);
                case AbnormalState.Charm:
                    return typeof(Charm);
                case AbnormalState.NoMove:
                    return typeof(NoMove);
                case AbnormalState.NoCured:
                    return typeof(NoCured);
                case AbnormalState.NoIncreaseSP:
                    return typeof(NoIncreaseSP);
                case AbnormalState.NoSkill:
                    return typeof(NoSkill);
                case AbnormalState.Bomb:
                    return typeof(Bomb);
                case AbnormalState.HPSlip:
                    return typeof(HPSlip);
                case AbnormalState.SPSlip:
                    return typeof(SPSlip);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Covers the same eleven states as GetStateType and builds a new resistance object on each
        /// call from user, targetUnit and seconds. Unlike GetStateType it throws for an unlisted
        /// state, so a new state needs a case in both switches.
        /// </summary>
        public static AbstractEffectiveState GetResistanceState(
            this AbnormalState targetAbnormalState, 
            BattleCharacter user, 
            BattleCharacter targetUnit,
            int seconds) {

            switch (targetAbnormalState) {
                case AbnormalState.Stun:
                    return new AbnormalStateResistanceForStun(user, targetUnit, seconds);
                case AbnormalState.Sleep:
                    return new AbnormalStateResistanceForSleep(user, targetUnit, seconds);
                case AbnormalState.Confusion:
                    return new AbnormalStateResistanceForConfusion(user, targetUnit, seconds);
                case AbnormalState.Charm:
                    return new AbnormalStateResistanceForCharm(user, targetUnit, seconds);
                case AbnormalState.NoMove:
                    return new AbnormalStateResistanceForNoMove(user, targetUnit, seconds);
                case AbnormalState.NoCured:
                    return new AbnormalStateResistanceForNoCured(user, targetUnit, seconds);
                case AbnormalState.NoIncreaseSP:
                    return new AbnormalStateResistanceForNoIncreaseSP(user, targetUnit, seconds);
                case AbnormalState.NoSkill:
                    return new AbnormalStateResistanceForNoSkill(user, targetUnit, seconds);
                case AbnormalState.HPSlip:
                    return new AbnormalStateResistanceForHPSlip(user, targetUnit, seconds);
                case AbnormalState.Bomb:
                    return new AbnormalStateResistanceForBomb(user, targetUnit, seconds);
                case AbnormalState.SPSlip:
                    return new AbnormalStateResistanceForSPSlip(user, targetUnit, seconds);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    /// <summary>
    /// <see cref="KnockbackType"/>の拡張メソッド群
    /// </summary>
    public static class KnockbackTypeExtension {
        /// <summary>
        /// 自身の値にチップ数を返します
        /// </summary>
        public static int GetDistance(this KnockbackType type) {
            // Small gives 4, Large 8, and Push or any other value gives 1. Large therefore moves
            // twice as far as Small.
            switch (type) {
                case KnockbackType.Small:
                    return 4;
                case KnockbackType.Large:
                    return 8;
                case KnockbackType.Push:
                default:
                    return 1;
            }
        }
    }
}
