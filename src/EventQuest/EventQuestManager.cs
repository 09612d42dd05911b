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
        [SerializeField] EventQuestListPopup questListPopup;
        [SerializeField] UIButton howToPlayButton;
        [SerializeField] UIButton backButton;

        /// <summary>The event list popup's prefab holds the banner slots (the editor's layout).</summary>
        [RuntimeInitializeOnLoadMethod]
        static void LayOutEventListPopup() {
            var slots = Assets.Load<EventListPopup>("Prefabs/UI/EventQuest/EventListPopup").transform.Find("eventListParent");
            for (int i = 0; i < Placeholders.ArrayLength; i++) Placeholders.NewObject("EventListItem" + i, slots).AddComponent<EventListItem>();
        }

        public override void OnDataLoaded() {
            var ev = Master.Event.Get(LevelManager.Instance.EventID) ?? Master.Event.All.First(e => e.IsAvailable(TimeEx.NowDateTime()));
            eventNameLabel.text = ev.event_name;
            // Each quest set's lock and stars sit on its button (the popup's layout).
            var parts = questListPopup.transform.Cast<Transform>().ToList();
            for (int i = 0; i + 2 < parts.Count; i++)
                if (parts[i].name == "btn") { parts[i + 1].SetParent(parts[i], false); parts[i + 2].SetParent(parts[i], false); }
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
