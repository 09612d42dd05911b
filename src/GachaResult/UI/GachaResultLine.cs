/*
 * A row with one result cell per slot transform, created in Awake. Init fills cell i with element
 * i and attaches the row under parent via SetParentObject.
 */
using DRADELOR.Model;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Mixin;
using UnityEngine;

namespace DRADELOR.GachaResult.UI
{
	public class GachaResultLine : MonoBehaviour, IResultLine, InjectSetParent
	{
		[SerializeField] Transform[] resultItemsParent;
		GachaResultItemItem[] resultItems;
		void Awake()
		{
			this.resultItems = new GachaResultItemItem[this.resultItemsParent.Length];
			for (var i = 0; i < this.resultItemsParent.Length; i++)
			{
				this.resultItems[i] = GachaResultItemItem.Create(this.resultItemsParent[i]);
			}
		}

		public void Init(IEnumerable<ResourcePair> resources, Transform parent)
		{
			for (var i = 0; i < this.resultItems.Count(); i++)
			{
				// ElementAt throws if there are fewer resources than slots, so the count must
				// match the row's prefab.
				var element = resources.ElementAt(i);
				this.resultItems[i].Init(element, this.transform);
			}

			this.SetParentObject(parent, this.transform);
		}
	}
}
