/*
 * Fills the first cells with event quests sorted by Order, hides the surplus cells, and exposes
 * one merged stream of clicks from the cells.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.Master;
using UniRx;
using UniRx.Triggers;

namespace DRADELOR.EventQuest
{
    public class EventListContainer : MonoBehaviour
    {
        [SerializeField] EventCell[] cells;
		[SerializeField] UIGrid grid;

		public IObservable<Master.EventQuest> OnClickAsObservable {
			get; private set;
		}

		public void Init (IEnumerable<Master.EventQuest> eventQuests) {
			var questCount = eventQuests.Count();

			var orderedList = eventQuests.OrderBy (eq => eq.Order);

			for (var i = 0; i < questCount; i++) {				
				cells [i].Init (orderedList.ElementAt (i));
				cells[i].gameObject.SetActive(true);
			}
			// Cells left over from an earlier, longer Init are hidden.
			for (var i = questCount; i < cells.Length; i++) {
				cells[i].gameObject.SetActive(false);
			}
			// Rebuilt on every Init from all cells, hidden ones included, so subscribers must read
			// it again after each Init.
			OnClickAsObservable = Observable.Merge (cells.Select (cell => cell.OnClickAsObservable));
			grid.repositionNow = true; 
		}
    }
}
