using System.Linq;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.EventQuest {
    /// <summary>
    /// The event quest scene, for LevelManager.EventID (an open event when the scene is started on
    /// its own): the event's quest groups as cells; a cell opens its quest list, where an open quest
    /// starts its battle; the how-to-play pages open from their button.
    /// </summary>
    public class EventQuestManager : SceneManager {
        [SerializeField] UILabel eventNameLabel;
        [SerializeField] EventListContainer eventList;
        [SerializeField] UIButton howToPlayButton;
        [SerializeField] UIButton backButton;

        public override void OnDataLoaded() {
            var ev = Master.Event.Get(LevelManager.Instance.EventID) ?? Master.Event.All.First(e => e.IsAvailable(TimeEx.NowDateTime()));
            eventNameLabel.text = ev.event_name;
            var questListPopup = Instantiate(Assets.Load<EventQuestListPopup>("Prefabs/UI/EventQuest/EventQuestListPopup"), transform);
            eventList.Init(Master.EventQuest.GetsByEventID(ev.event_id));
            eventList.OnClickAsObservable.Subscribe(eventQuest => {
                questListPopup.Init(ev.event_name, eventQuest, eventQuest.Quests);
                UIPopup.Push(questListPopup);
            }).AddTo(this);
            questListPopup.OnClickAsObservable.Where(quest => quest.CanAccess)
                .Subscribe(quest => LevelManager.Instance.ChangeToBattle(quest.quest_id)).AddTo(this);
            var howToPlay = EventHowToPlayPopup.Create();
            howToPlayButton.OnClickAsObservable().Subscribe(_ => {
                howToPlay.Init(ev.event_id);
                UIPopup.Push(howToPlay);
            }).AddTo(this);
            backButton.OnClickAsObservable().Subscribe(_ => LevelManager.Instance.ChangeToMyPage()).AddTo(this);
        }
    }
}
