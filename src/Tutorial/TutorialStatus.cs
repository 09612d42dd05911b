using UniRx;

namespace DRADELOR.Tutorial {
    /// <summary>
    /// The player's tutorial step, from the Load reply; the tutorial runs until TutorialEnd.
    /// </summary>
    public static class TutorialStatus {
        public static readonly ReactiveProperty<TutorialScene> CurrentTutorialScene = new ReactiveProperty<TutorialScene>(TutorialScene.TutorialEnd);

        public static bool IsTutorialMode {
            get { return CurrentTutorialScene.Value != TutorialScene.TutorialEnd; }
        }
    }
}
