using System.Collections.Generic;
using System.Linq;
using DRADELOR.Master;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.StoryMission {
    /// <summary>
    /// The story scene: the series carousel; a tap on the centred open series lays out its stages as
    /// cards; the hard button swaps the cards to their hard stages and back (a card whose normal stage
    /// is not cleared refuses, with an alert); a card starts its battle.
    /// </summary>
    public class StoryMissionManager : SceneManager {
        [SerializeField] WorldSelectContainer worlds;
        [SerializeField] UIGrid stages;
        [SerializeField] UIButton hardButton;
        [SerializeField] UIButton backButton;

        readonly List<StageSelectSceneItem> cards = new List<StageSelectSceneItem>();
        bool isHard;
        AlertPopup refusedPopup;

        public override void OnDataLoaded() {
            worlds.Init(Series.All.OrderBy(s => s.series_id).ToList());
            worlds.SelectedWorld.Where(id => id != 0).Subscribe(ShowStages).AddTo(this);
            hardButton.OnClickAsObservable().Subscribe(_ => SwapDifficulty()).AddTo(this);
            backButton.OnClickAsObservable().Subscribe(_ => LevelManager.Instance.ChangeToMyPage()).AddTo(this);
        }

        void ShowStages(int seriesId) {
            isHard = false;
            foreach (var card in cards) Destroy(card.gameObject);
            cards.Clear();
            foreach (var quest in Quest.All.Where(q => q.series_id == seriesId && q.quest_mode == QuestMissionMode.NORMAL_STORY).OrderBy(q => q.order)) {
                var card = StageSelectSceneItem.Create(quest);
                stages.AddChild(card.transform);
                card.GetComponent<UIButton>().OnClickAsObservable().Subscribe(_ => LevelManager.Instance.ChangeToBattle(card.quest.quest_id)).AddTo(card);
                cards.Add(card);
            }
        }

        void SwapDifficulty() {
            isHard = !isHard;
            if (cards.Count(card => !card.SwapDifficulty(isHard)) == 0) return;
            if (refusedPopup == null) {
                refusedPopup = AlertPopup.Create().SetMessage(Localization.Get("lbl_storymission_hard_locked"));
                refusedPopup.OnYes.Merge(refusedPopup.OnClose).Subscribe(_ => UIPopup.Pop()).AddTo(this);
            }
            UIPopup.Push(refusedPopup);
        }
    }
}
