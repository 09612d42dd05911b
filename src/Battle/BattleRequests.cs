/*
 * Immutable request payloads used by battle code. Each one carries the attacking character, and
 * most also carry the kind of effect requested. A bend request can be built straight from a
 * knockback or pull request. Knockback and pull requests are classes, so they are passed by
 * reference, while the other requests are structs and are copied.
 */
using DG.Tweening;
using UniRx;
using UnityEngine;
using DRADELOR.Battle.UI;

namespace DRADELOR.Battle
{
    #region リクエストデータ構造体

    public struct ActionRequest
    {
        public readonly BattleCharacter attacker;

        public ActionRequest(BattleCharacter attacker)
        {
            this.attacker = attacker;
        }
    }

    public struct BendRequest
    {
        public readonly BattleCharacter attacker;
        public readonly BendType type;

        public BendRequest(BattleCharacter attacker, BendType type)
        {
            this.attacker = attacker;
            this.type = type;
        }

        /// <summary>
        /// Converting a knockback always yields a Large bend; the knockback's own type is not
        /// consulted.
        /// </summary>
        public BendRequest(KnockbackRequest request)
        {
            this.attacker = request.attacker;
            this.type = BendType.Large;
        }

        /// <summary>
        /// As with knockback, a pull of any type becomes a Large bend.
        /// </summary>
        public BendRequest(PullRequest request)
        {
            this.attacker = request.attacker;
            this.type = BendType.Large;
        }
    }

    //　ノックバック
    public class KnockbackRequest
    {
        public readonly BattleCharacter attacker;
        public readonly KnockbackType type;

        public KnockbackRequest(BattleCharacter attacker, KnockbackType type)
        {
            this.attacker = attacker;
            this.type = type;
        }
    }

    //　引き寄せ
    public class PullRequest
    {
        public readonly BattleCharacter attacker;
        public readonly PullType type;

        public PullRequest(BattleCharacter attacker, PullType type)
        {
            this.attacker = attacker;
            this.type = type;
        }
    }

    public struct ChangePositionRequest
    {
        public readonly BattleCharacter attacker;
        public readonly BattlePosition position;

        public ChangePositionRequest(BattleCharacter attacker, BattlePosition position)
        {
            this.attacker = attacker;
            this.position = position;
        }
    }

    #endregion
}
