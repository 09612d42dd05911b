using System.Linq;
using DRADELOR.Master;
using DRADELOR.Model;
using DRADELOR.UI;
using UnityEngine;

namespace DRADELOR.Arena.UI
{
	/// <summary>
	/// One title of the title reward list: its name and the points it needs, its rewards, and
	/// whether the player has reached it.
	/// </summary>
	public class RewardPlate : MonoBehaviour
	{
		public static RewardPlate Create(Transform parent)
		{
			return UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Arena/RewardPlate"), parent).GetComponent<RewardPlate>();
		}

		[SerializeField]
		private UILabel lblTitleName;

		[SerializeField]
		private UILabel lblRewards;

		[SerializeField]
		private GameObject earnedMark;

		public void Render(ArenaTitle title, ResourcePair[] rewards, bool earned)
		{
			lblTitleName.text = string.Format("{0}  {1} pt", title.name, title.title_pt_need);
			lblRewards.text = string.Join(", ", rewards.Select(r => r.name + " x" + r.amount).ToArray());
			earnedMark.SetActive(earned);
		}
	}
}
