/*
 * One event entry in the list: Init shows the event name and end date, applies optional colours
 * and loads the banner image, and OnClicked reports the item itself.
 */
using UnityEngine;
using DRADELOR.Master;
using UniRx;
using UniRx.Triggers;
using System;
using AssetBundlesEx;


namespace DRADELOR.EventQuest {
	public class EventListItem : MonoBehaviour {
		
		[SerializeField] UITexture bannerTexture;
		[SerializeField] UILabel termLabel;
		[SerializeField] UILabel eventName;
		[SerializeField] UIButton button;
			
		public Master.Event master {
			get; private set;
		}

		public IObservable<EventListItem> OnClicked {
			// Builds a new mapped stream on each access.
			get { return button.OnClickAsObservable().Select (_ => this); }
		}

		public void Init (Master.Event ev) {      
			master = ev;
			eventName.text = ev.event_name;
			termLabel.text = ev.end_date.ToString ("yyyy/MM/dd");

			Color color;
			// val_ch_2 to val_ch_5 are read as HTML colour strings such as "#FF8800". A value that
			// does not parse leaves that colour unchanged.
			if (ColorUtility.TryParseHtmlString(ev.val_ch_2, out color)){
				eventName.color = color;
			}

			if (ColorUtility.TryParseHtmlString(ev.val_ch_3, out color)){
				eventName.effectColor = color;
			}

			if (ColorUtility.TryParseHtmlString(ev.val_ch_4, out color)){
				termLabel.color = color;
			}

			if (ColorUtility.TryParseHtmlString(ev.val_ch_5, out color)){
				termLabel.effectColor = color;
			}

			Path.ToEventItem (ev.val_ch_1).LoadFromAssetBundleAsync<Texture>(this).Subscribe(tex => {
				bannerTexture.mainTexture = tex;
			}).AddTo(this);
		}
	}
}
