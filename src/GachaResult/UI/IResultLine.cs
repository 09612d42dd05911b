/*
 * A gacha result row that builds itself from resources under a parent transform.
 */
using System.Collections.Generic;
using UnityEngine;
using DRADELOR.Model;

namespace DRADELOR.GachaResult.UI{
	public interface IResultLine{
        void Init( IEnumerable<ResourcePair> resources, Transform parent );
    }
}
