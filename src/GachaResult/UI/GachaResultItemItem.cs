/*
 * Shows one result cell. Create instantiates the ResultItems prefab under a parent. Init displays
 * a resource by its type: units get a texture, stars and the new flag; blueprints get an icon and
 * stars; anything else gets only an icon. The name is always set.
 */
using DRADELOR.Model;
using UnityEngine;
using DRADELOR.UI;
using DRADELOR.Mixin;
using DRADELOR.Master;

namespace DRADELOR.GachaResult.UI
{
	public class GachaResultItemItem : MonoBehaviour, InjectSetParent
	{
		[SerializeField] RewardIconParent itemParent;
		[SerializeField] UILabel itemName;

		[SerializeField] UIGrid rarityGrid;
		[SerializeField] UnitTexture unitTexture;
		[SerializeField] GameObject newFlag;

		public static GachaResultItemItem Create(Transform parent)
		{
			return UIUtils.MakePrefab(Resources.Load("Prefabs/UI/GachaResult/ResultItems") as GameObject, parent).GetComponent<GachaResultItemItem>();
		}

		/// <summary>
		/// Unity calls Reset in the editor when the component is added or reset. It wires newFlag
		/// to a child named New, else ResultItems/New, else null.
		/// </summary>
		void Reset()
		{
			var flag = this.transform.FindChild("New");
			if (flag == null)
			{
				flag = this.transform.FindChild("ResultItems/New");
			}
			this.newFlag = flag != null ? flag.gameObject : null;
		}

		public void Init(ResourcePair resource, Transform parent)
		{
			if (resource.resource_type == ResourceType.Unit)
			{
				this.unitTexture.UnitID.Value = resource.resource_id;
				var rarity = MS.Get(resource.resource_id).rarity;
				// レアリティ分の星を表示
				for (var i = 0; i < this.rarityGrid.transform.childCount; i++)
				{
					// Child i stays on only while i < rarity, so rarity 3 with five stars shows
					// children 0 to 2.
					this.rarityGrid.transform.GetChild(i).gameObject.SetActive(i < rarity);
				}
				this.rarityGrid.repositionNow = true;
				this.unitTexture.RawUnit.Win(0);
				this.newFlag.SetActive(true);
			}
			else if (resource.resource_type == ResourceType.Blueprint)
			{
				this.newFlag.SetActive(false);
				this.itemParent.SetReward(resource, true);
				var rarity = MS.Get(resource.resource_id).rarity;
				for (var i = 0; i < this.rarityGrid.transform.childCount; i++)
				{
					this.rarityGrid.transform.GetChild(i).gameObject.SetActive(i < rarity);
				}
				this.rarityGrid.repositionNow = true;


			}
			else
			{
				this.newFlag.SetActive(false);
				this.itemParent.SetReward(resource, true);
				for (var i = 0; i < this.rarityGrid.transform.childCount; i++)
				{
					this.rarityGrid.transform.GetChild(i).gameObject.SetActive(false);
				}
			}

			this.itemName.text = resource.name;
		}
	}
}
