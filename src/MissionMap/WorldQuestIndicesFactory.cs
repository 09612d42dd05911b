/*
 * Scene-wide factory that instantiates the quest-indices prefab or the stage object icon prefab
 * and returns the component of each.
 */
using UnityEngine;

namespace DRADELOR.MissionMap
{
	using Mixin;

	public class WorldQuestIndicesFactory : MonoBehaviour
	{
		private const string DIR = "Prefabs/UI/MissionMap/";
		private const string QUEST_INDICES_PREFAB_NAME = DIR + "QuestIndices";
		private const string QUEST_OBJECT_PREFAB_NAME = DIR + "StageObjectIcon";

		/// <summary>
		/// Set in Awake and cleared in OnDestroy, so the most recently awoken factory is the one
		/// used.
		/// </summary>
		private static WorldQuestIndicesFactory instance;

		void Awake()
		{
			instance = this;
		}
        
		void OnDestroy()
		{
			instance = null;
		}

		public static WorldQuestIndicesFactory Instance
		{
			get
			{
				// AddComponent runs Awake at once, which sets the instance before it is returned.
				if (instance == null)
				{
					var go = new GameObject("WorldQuestIndicesFactory");
					go.AddComponent<WorldQuestIndicesFactory>();
				}
				return instance;
			}
		}

		/// <summary>
		/// 必要なステージの情報を渡します。
		/// 美術的にちょっと違うので移植で切り分けています。
		/// </summary>
		/// <returns>The quest indices by world no.</returns>
		public WorldIndices GenerateQuestIndicesByWorldNo()
		{
		    // Each call creates a new instance from the loaded prefab.
		    var prefab = Assets.Load<GameObject>(QUEST_INDICES_PREFAB_NAME);
			var go = GameObject.Instantiate(prefab);
			var indices = go.GetComponent<WorldIndices>();
			return indices;
		}

		/// <summary>
		/// Creates the quest object.
		/// </summary>
		/// <returns>The quest object.</returns>
		public StageObjectIcon CreateStageObjectIcon()
		{
			var prefab = Assets.Load<GameObject>(QUEST_OBJECT_PREFAB_NAME);
			var go = GameObject.Instantiate(prefab);
			// A prefab without the component yields null here.
			var stageObject = go.GetComponent<StageObjectIcon>();
			return stageObject;
		}
	}
}
