/*
 * Shows one event quest's quests in a fixed set of button slots. Each QuestSet binds a quest,
 * shows a lock image when the quest is not accessible, and fills a star score display. The popup
 * merges the slots' clicks into a stream of quests, and its close button closes every popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Master;
using DRADELOR.UI;
using UnityEngine;
using UniRx;


namespace DRADELOR.EventQuest {
	
	[System.Serializable]
	public class QuestSet {
		[SerializeField] UIButton btn;
		[SerializeField] GameObject lockImage;
		[SerializeField] DRADELOR.Reward.RewardFeedbackStarContainer scoreContainer;
		
		public IObservable<QuestSet> OnClickAsObservable {
			get{ return btn.OnClickAsObservable().Select(_ => this); }
		}

		public Master.Quest master{
			get; private set;
		}

		public void Show(){
			btn.gameObject.SetActive(true);
		}

		public void Hide(){
			btn.gameObject.SetActive(false);
		}

		public void Init(Master.Quest quest){
			master = quest;
			lockImage.SetActive(!quest.CanAccess);
			scoreContainer.Init(quest);
		}
	}

	public class EventQuestListPopup : UIPopup {
				
		[SerializeField] UILabel eventName;
		[SerializeField] UILabel eventQuestName;
		[SerializeField] QuestSet[] sets;
		[SerializeField] UIButton closeButton;

		public IObservable<Quest> OnClickAsObservable {
			get; private set;			
        }

        void Awake()
        {
            closeButton.OnClickAsObservable().Subscribe(_ => UIPopup.PopAll()).AddTo(this);

			// Built once in Awake over every slot, so it stays valid across Init calls; a hidden
			// slot keeps its last quest.
			OnClickAsObservable = Observable.Merge(sets.Select(a => a.OnClickAsObservable.Select(set => set.master)));

        }        

		public void Init (string eventName, Master.EventQuest eventQuest, System.Collections.Generic.IEnumerable<Quest> quests)
		{			
			this.eventName.text = eventName;
			eventQuestName.text = eventQuest.Name;
			var questCount = quests.Count();
			// Slots are filled in the given order. Surplus slots are hidden, and quests beyond the
			// slot count are not shown.
			for (int i = 0; i < sets.Count(); i++){
				if (i < questCount){
					sets[i].Init(quests.ElementAt(i));
					sets[i].Show();
				}
				else {					
					sets[i].Hide();
				}
			}
			eventQuestName.color = eventQuest.TextColor;
			eventQuestName.effectColor = eventQuest.TextOutlineColor;			
        }


	}
}
