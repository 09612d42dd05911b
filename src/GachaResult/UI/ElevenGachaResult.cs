/*
 * Fills an eleven-slot result row in order and skips any slot the resource sequence has no element
 * for, so with fewer items than slots the remaining slots stay untouched.
 */
using UnityEngine;
using System.Collections.Generic;
using DRADELOR.Model;
using System.Linq;

namespace DRADELOR.GachaResult.UI
{
	public class ElevenGachaResult : MonoBehaviour, IResultLine
	{
		[SerializeField] GachaResultItemItem[] resultItems;

		public void Init(IEnumerable<ResourcePair> resources, Transform parent)
		{
			for (var i = 0; i < resultItems.Length; i++)
			{
				var element = resources.ElementAtOrDefault(i);
				if (element != null)
				{
					resultItems[i].Init(element, parent);
				}
			}
			// The row goes under parent, as GachaResultLine puts itself.
			transform.SetParent(parent, false);
		}
	}
}
