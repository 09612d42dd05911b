/*
 * A paged how-to-play popup. Init loads the event's description entries, builds one item per entry
 * in a scrolling grid, and ties the page label and next button to two reactive values: the current
 * page and the page count. Centring an item, by swipe or by the next button, goes through
 * OnCenterCallback, which updates the shown sentence and the current page. Pages count from 1, and
 * page 0 means nothing has been centred yet. Either close path resets to the first page.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssetBundlesEx;
using DRADELOR.UI;
using UnityEngine;
using UniRx;


namespace DRADELOR.EventQuest {

	public class EventHowToPlayPopup : UIPopup {
		
		[SerializeField] UILabel description;		
        [SerializeField] UILabel pageLabel;
		[SerializeField] UIButton nextButon;
		[SerializeField] UIScrollView scrollview;
		[SerializeField] UIGrid grid;
		[SerializeField] UIButton closeButton;
		[SerializeField] UICenterOnChild centerOnChild;  
		[SerializeField] UILabel nextButtonLabel; 

		private List<EventHowToPlayPopupItem> itemCache = new List<EventHowToPlayPopupItem>();
		private ReadOnlyReactiveProperty<bool> isLatestPage;
		private IntReactiveProperty reactiveCurrentPage = new IntReactiveProperty(0);
		private ReadOnlyReactiveProperty<int> reactiveMaxPage;   
		private bool isInitialized = false;

		/// <summary>
		/// Instantiates the popup prefab under the UI camera and keeps its local layout rather than
		/// its world position.
		/// </summary>
		public static EventHowToPlayPopup Create ()
		{
			var resName = "Prefabs/UI/EventQuest/EventHowToPlayPopup";
			var popupObject = GameObject.Instantiate (Assets.Load<GameObject> (resName));
			popupObject.transform.SetParent (GameObject.Find ("UI Root/Camera").transform, false);
			popupObject.transform.localScale = Vector3.one;
			var popup = popupObject.GetComponent<EventHowToPlayPopup> ();
			return popup;
		}

		void Awake()
		{
			closeButton.OnClickAsObservable().Subscribe(_ => 
			{
				Pop(1);
				SetFirstPosition();
			}).AddTo(this);
		}

		/// <summary>
		/// The wiring and rendering run only on the first call; later calls just return to the
		/// first page.
		/// </summary>
		public void Init(int eventId)
		{
			if (!isInitialized){
				var descriptions = DRADELOR.Master.EventDescription.Gets(eventId);
				
				centerOnChild.onCenter += OnCenterCallback;
				reactiveMaxPage = Observable.Return(descriptions.Count()).ToReadOnlyReactiveProperty().AddTo(this);
				reactiveCurrentPage.CombineLatest(reactiveMaxPage, (current, max) => new { current, max}).Subscribe(anon => 
				{
					pageLabel.text = string.Format("{0}/{1}", anon.current, anon.max);
				}).AddTo(this);
				// True when the current page equals the count, e.g. page 3 of 3. With no entries,
				// 0 equals 0, so the button reads as close.
				isLatestPage = reactiveCurrentPage.CombineLatest(reactiveMaxPage, (current, max) => current == max).ToReadOnlyReactiveProperty().AddTo(this);
				isLatestPage.Subscribe(isLatest => {
					if (isLatest){
						nextButtonLabel.text = Localization.Get("lbl_common_close");
					}else{						
						nextButtonLabel.text = Localization.Get("lbl_event_how_to_next");
					}
				}).AddTo(this);
						
				nextButon.OnClickAsObservable().Subscribe(_ => 
				{
					if (!isLatestPage.Value){
						// Targets the next page by its 1-based index, so from page 0 this is the
						// first item. The page value itself changes only when the centre callback
						// fires.
						var item = itemCache.FirstOrDefault(i => i.index == reactiveCurrentPage.Value + 1);
						centerOnChild.CenterOn(item.transform);
					}else{
						SetFirstPosition();
						Pop(1);
					}
				}).AddTo(this);
				
				Render(descriptions);
			}
			isInitialized = true;   
			SetFirstPosition();
		}

		void OnCenterCallback(GameObject centeredObject)
		{
			if (centeredObject != null){
			var item = centeredObject.GetComponent<EventHowToPlayPopupItem>();
				if (item != null){
					description.text = item.master.Sentence;
					reactiveCurrentPage.Value = item.index;
				}
			}
		}		

		void Render(IEnumerable<DRADELOR.Master.EventDescription> descriptions)
		{
			if (itemCache.Any()){
				foreach (var item in itemCache)
				{
					// Detached before Destroy so the old items are no longer grid children when
					// the grid repositions.
					item.transform.parent = null;
					Destroy(item.gameObject);
				}
				itemCache.Clear();
				grid.repositionNow = true;
			}

			var descriptionCount = descriptions.Count();
			for (var i = 0; i < descriptionCount; i++){

				var item = EventHowToPlayPopupItem.Create();
				item.transform.parent = grid.transform;
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;				

				var description = descriptions.ElementAt(i);
				// Items are indexed from 1 so they match the page numbers shown as current/max.
				item.Init(description, i + 1);
				itemCache.Add(item);
			}		
			SetFirstPosition();	
		}		
		
		void SetFirstPosition()
		{
			// Set before centring so the centre callback then reports page 1; with no pages it stays 0.
			reactiveCurrentPage.Value = 0;
			var firstItem = itemCache.FirstOrDefault(i => i.index == 1);
			if (firstItem != null){
				centerOnChild.CenterOn(firstItem.transform);
			}
			grid.repositionNow = true;			
		}
	}
}
