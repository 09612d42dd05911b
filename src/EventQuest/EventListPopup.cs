/*
 * A popup listing events. Init binds events in order to the item components already under a
 * parent, hides items beyond the list, and subscribes to their clicks. A click on an event still
 * open at the current time switches to that event's quest level; otherwise an expiration alert is
 * pushed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.UI;
using UnityEngine;
using UniRx;


namespace DRADELOR.EventQuest {
	
	public class EventListPopup : UIPopup {
		
		[SerializeField] Transform eventListParent;
		[SerializeField] UIButton closeButton;

		EventListItem[] eventItems = Enumerable.Empty<EventListItem>().ToArray();
		System.IDisposable disposable;
		AlertPopup alertPopup;

		public static EventListPopup Create ()
		{
			var resName = "Prefabs/UI/EventQuest/EventListPopup";

			var popupObject = GameObject.Instantiate (Assets.Load<GameObject> (resName));
			popupObject.transform.SetParent (GameObject.Find ("UI Root/Camera").transform, false);
			popupObject.transform.localScale = Vector3.one;
			var popup = popupObject.GetComponent<EventListPopup> ();
			return popup;
		}

		void Awake()
		{
			closeButton.OnClickAsObservable().Subscribe(_ => Pop(1)).AddTo(this);
		}

		public void Init (IEnumerable<Master.Event> eventList) {
			// Drops the previous click subscription so a repeated Init does not handle each click
			// twice.
			if (disposable != null) {
				disposable.Dispose ();
			}

			// The true argument includes inactive items, so items hidden by an earlier Init can be
			// reused.
			eventItems = eventListParent.GetComponentsInChildren<EventListItem>(true);
			var eventCount = eventList.Count();

			for (int i = 0; i < eventItems.Count(); i++) {
				var eventItem = eventItems [i];
				var ev = eventList.ElementAtOrDefault (i);
				if (ev != null) {
					eventItem.Init (ev);
				}
                eventItem.gameObject.SetActive(i < eventCount);					
            }

			disposable = Observable.Merge (eventItems.Select (a => a.OnClicked)).Subscribe (item => {
				if (item.master.IsAvailable(TimeEx.NowDateTime())) {					
					LevelManager.Instance.ChangeToEventQuest(item.master.event_id);
                }
                else
                {
                	if (alertPopup == null){
						// Built once and reused for later clicks on expired events.
						alertPopup = AlertPopup.BuildExpirationAlertPopup();
					}					
					UIPopup.Push (alertPopup);
                }
			}).AddTo(this);
		}

		public IObservable<Master.Event> OnSelected {
			// Reads eventItems when accessed, so before Init it emits nothing.
			get { return Observable.Merge(eventItems.Select(e => e.OnClicked.Select(a => a.master))); }
		}

	}
}
