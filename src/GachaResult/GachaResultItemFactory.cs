/*
 * A lazily created singleton that maps a result count to a row prefab path. It loads and
 * instantiates that prefab and returns the prefab's IResultLine component.
 */
using UnityEngine;
using DRADELOR.Gacha;
using DRADELOR.Model;
using DRADELOR.GachaResult.UI;

namespace DRADELOR.GachaResult
{
	public class GachaResultItemFactory : MonoBehaviour
	{
		const string DIR = "Prefabs/UI/GachaResult/";
		const string RESULT_ONE_PREFAB_PATH = DIR + "1_line";
		const string RESULT_TWO_PREFAB_PATH = DIR + "2_line";
		const string RESULT_THREE_PREFAB_PATH = DIR + "3_line";
		const string RESULT_FOUR_PREFAB_PATH = DIR + "4_line";
		const string RESULT_FIVE_PREFAB_PATH = DIR + "5_line";
		const string RESULT_ELEVEN_PREFAB_PATH = DIR + "11_line";

		static GachaResultItemFactory instance;

		public static GachaResultItemFactory Instance
		{
			get
			{
				// AddComponent runs Awake at once on an active object, and Awake stores the
				// instance, so the first call returns the new component.
				if (instance == null)
				{
					var go = new GameObject("GachaResultItemFactory");
					go.AddComponent<GachaResultItemFactory>();
				}
				return instance; 
			}
		}
	
		public void Awake()
		{
			instance = this;
		}
	
		string GetPrefabPathByCount(int count)
		{
			switch(count)
			{
			case 1:
				return RESULT_ONE_PREFAB_PATH;
			case 2:
				return RESULT_TWO_PREFAB_PATH;
			case 3:
				return RESULT_THREE_PREFAB_PATH;
			case 4:
				return RESULT_FOUR_PREFAB_PATH;
			case 5:
				return RESULT_FIVE_PREFAB_PATH;
			case 11:
				return RESULT_ELEVEN_PREFAB_PATH;
			}

			// Counts other than 1 to 5 and 11, such as 0 or 6 to 10, have no prefab and get the
			// empty path.
			return string.Empty;
		}
	
		public IResultLine CreateGachaResultLine(int resourcePairsCount)
		{
			var resultLinePath = GetPrefabPathByCount(resourcePairsCount);
			var resultLineObject = GameObject.Instantiate(Assets.Load<GameObject>(resultLinePath));
			return resultLineObject.GetComponent<IResultLine>();
		}
	}
}
