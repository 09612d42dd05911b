/*
 * Binds the stage slots under this object to one area's quests. Init parents it, stores the area
 * number, binds each slot and builds a stream of slot clicks. With LINE login outside the
 * tutorial, it also fetches friend progress and places friend icons on matching slots. The slot
 * list is read from the children once and cached.
 */
using System;
using UnityEngine;
using DRADELOR.DTO;
using DRADELOR.Mixin;
using UniRx;
using Quest = DRADELOR.Master.Quest;
using System.Linq;

namespace DRADELOR.MissionMap
{
	public class WorldIndices : MonoBehaviour, System.IDisposable, IWorldIndices, Mixin.InjectSetParent
	{
		int _areaNo;
		public int AreaNo
		{
			get {
				return _areaNo;
			}
		}


		public GameObject go
		{
			get {
				return (this.gameObject != null) ? this.gameObject : null;
			}
		}
        

        public IObservable<WorldIndex> SelectedIndex { get; private set; }
		
        
		WorldIndex[] worldIndex;

		public GameObject getIndexByQuestId(int questId) 
		{
			// Slots are found lazily from active children and reused once found.
			if (worldIndex == null || worldIndex.Length == 0)
			{
				worldIndex = gameObject.GetComponentsInChildren<WorldIndex>();
			}

			// Slots not bound by Init have no quest and never match.
			var index = worldIndex.FirstOrDefault(a => a.Quest != null && a.Quest.quest_id == questId);
			if (index != null)
			{
				return index.gameObject;
			}
			return null;
		}


		public void Init(int areaNo, UnityEngine.Transform parent)
		{
			this.SetParentObject(parent, transform);
			this._areaNo = areaNo;
			GenerateIndices();
		}

		public void Dispose()
		{
			// Each slot's Dispose is called, filling the cached list first if it is empty.
			if (worldIndex == null || worldIndex.Length == 0)
			{
				worldIndex = gameObject.GetComponentsInChildren<WorldIndex>();
			}
			foreach (var w in worldIndex)
			{
				w.Dispose();
			}
		}

		/// <summary>
		/// 必要なステージの情報を渡します。
		/// 美術的にちょっと違うので移植で切り分けています。
		/// </summary>
		private void GenerateIndices()
		{
			if (worldIndex == null || worldIndex.Length == 0)
			{
				worldIndex = gameObject.GetComponentsInChildren<WorldIndex>();
			}

			// Order 0 quests are skipped. Each slot takes the quest at its own index minus one,
			// whatever the order of the children.
			var quests = Quest.GetNormalByAreaNo(AreaNo).Where(qu => qu.order != 0).ToArray();
			for (var i = 0; i < worldIndex.Length; i++)
			{
				var w = worldIndex[i];
				var idx = w.index - 1;
				if (0 <= idx && idx < quests.Length)
				{
					var quest = quests[idx];
					w.Init(quest);
				}
			}

            // Clicks of slots numbered below 100 are merged, each click mapped to the slot that
            // sent it.
            SelectedIndex = worldIndex.Where(w => w.index < 100).Select(w => w.OnClickAsObservable.Select(_ => w)).Merge().AsObservable();


            if (SydaBex.Line.APIManager.Instance.LoginType == SydaBex.Line.LoginType.LINE && !Tutorial.TutorialStatus.IsTutorialMode)
            {
                // Errors from the friend progress request are ignored.
                FriendQuestProgressManager.Instance.Get(AreaNo)
				.Subscribe(r =>
				{
					foreach (var p in r.progress_list)
					{
						// A friend on a quest with no index in this area is skipped.
						var w = worldIndex.FirstOrDefault(q => q.Quest != null && q.Quest.quest_id == p.quest_id);

						if (w != null) w.AddLineFriendIcon(p);
					}
				}, err => { }, () => { })
				.AddTo(this);
            }
		}

	}
}
