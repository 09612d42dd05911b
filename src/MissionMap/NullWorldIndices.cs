/*
 * Empty world-indices object: it reports area 0, no game object and no index for any quest, while
 * Init and Destroy only write a log line.
 */
using System;
using UnityEngine;
using DRADELOR.DTO;
using UniRx;
using Quest = DRADELOR.Master.Quest;

namespace DRADELOR.MissionMap
{
    public class NullWorldIndices : IWorldIndices
    {
		public int AreaNo
		{
			get {
				return 0;
			}
		}


		public GameObject go
		{
			get {
				return null;
			}
		}

		public GameObject getIndexByQuestId(int id) 
		{
			return null;
		}
        

        /// <summary>
        /// Nothing here assigns this, so it reads null.
        /// </summary>
        public IObservable<WorldIndex> SelectedIndex { get; private set; }


		public void Init(int worldNo, UnityEngine.Transform parent)
		{
            Debug.Log("WorldIndices is null!!!");
		}

        public void Destroy()
        {
            Debug.Log("NullObject");
        }
    }
}
