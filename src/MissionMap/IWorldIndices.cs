/*
 * World index list built by Init under a parent, with an area number, a selection stream and
 * lookup by quest ID.
 */
using System;
using UnityEngine;
using UniRx;

namespace DRADELOR.MissionMap{
    public interface IWorldIndices {
        int AreaNo{ get; }
        IObservable<WorldIndex> SelectedIndex{ get; }
		void Init( int worldNo, Transform parent );

		GameObject getIndexByQuestId(int id);

		GameObject go{ get; }
	}
}
