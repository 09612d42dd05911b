/*
 * Exposes a battle score as reactive properties: a normalized score, three threshold flags and the
 * position of each threshold, and it is disposable.
 */
using UniRx;

namespace DRADELOR.Battle.BattleRule.ScoreEvaluation {
    public interface IScoreEvaluator : System.IDisposable {
        ReadOnlyReactiveProperty<bool> IsOne { get; }
        ReadOnlyReactiveProperty<bool> IsTwo { get; }
        ReadOnlyReactiveProperty<bool> IsThree { get; }
        ReadOnlyReactiveProperty<float> NormalizedScore { get; }

        float OnePosition { get; }
        float TwoPosition { get; }
        float ThreePosition { get; }
    }
}
