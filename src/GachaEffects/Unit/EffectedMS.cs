/*
 * Pairs an msId with two UnitCamera objects, Black and Bloom, so that both can be torn down
 * together.
 */
using DRADELOR.GachaEffects;
using DRADELOR.Master;

using UnityEngine;

using System.Collections.Generic;

using UniRx;

using Random = UnityEngine.Random;
namespace DRADELOR.GachaEffects.Unit
{
    class EffectedMS
    {
        public readonly int msId;
        public readonly UnitCamera Black;
        public readonly UnitCamera Bloom;
        public EffectedMS(int msId, UnitCamera black, UnitCamera bloom)
        {
            this.msId = msId;
            Black = black;
            Bloom = bloom;
        }
        /// <summary>
        /// Destroys both camera game objects; Black and Bloom must both be set, since each is
        /// dereferenced without a check.
        /// </summary>
        public void Destroy()
        {
            UnityEngine.Object.DestroyObject(Black.gameObject);
            UnityEngine.Object.DestroyObject(Bloom.gameObject);
        }
    }
}
