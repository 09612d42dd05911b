/*
 * One how-to-play page: Init stores the description and its page index, shows the catch copy and
 * loads the page image asynchronously.
 */
using System.Linq;
using UnityEngine;
using UniRx;


namespace DRADELOR.EventQuest {
	public class EventHowToPlayPopupItem : MonoBehaviour {
		
		[SerializeField] UITexture mainTexture;     
		[SerializeField] UILabel catchCopy;  		

		public static EventHowToPlayPopupItem Create ()
		{
			var resName = "Prefabs/UI/EventQuest/EventHowToPlayItem";
			var itemObject = GameObject.Instantiate (Assets.Load<GameObject> (resName));
			var item = itemObject.GetComponent<EventHowToPlayPopupItem> ();
			return item;
		}
		
		public Master.EventDescription master {
			get; private set;
		}

		public int index {
			get; private set;
		}

		public void Init (Master.EventDescription description, int index)
		{
			master = description;
			this.index = index;
			var copyList = description.CatchCopy.Split(',');
			// Comma-separated parts become lines, e.g. "A,B" shows as A and B on two lines. Split
			// always gives at least one part, so Aggregate has input.
			catchCopy.text = copyList.Aggregate((prev, current) => prev + "\n" + current);
			catchCopy.color = description.CatchCopyColor;
			Path.ToHowToPlayTexture(description.ImagePath).LoadFromAssetBundleAsync<Texture>(this).Subscribe(tex => { 
				mainTexture.mainTexture = tex;
			}).AddTo(this);

		}
	}
}
