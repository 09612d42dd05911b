/*
 * Keeps, for each unit ID, a pair of unit cameras (a silhouette and a bloom layer) and shows one
 * pair's render textures on two UI textures. Init builds a unit's pair on first use and sets its
 * colours. SetMsById then shows an already built unit, and destroyUnits tears down every pair.
 */
using DRADELOR.Master;

using UnityEngine;

using System.Collections.Generic;

namespace DRADELOR.GachaEffects.Unit
{
    public class BlackMS : MonoBehaviour
    {

        [SerializeField]
        private UITexture unit;

        [SerializeField]
        private UITexture bloom;

        /// <summary>
        /// Width and height in pixels of each new camera's render texture. It is read only when a
        /// pair is built.
        /// </summary>
        public int size = 300;
        private Dictionary<int, EffectedMS> cache;

        void Awake()
        {
            cache = new Dictionary<int, EffectedMS>();
        }

        public void SetMsById(int unitId)
        {
            // The unit must already have gone through Init; an ID not in the cache throws
            // KeyNotFoundException.
            var effected = cache[unitId];

            unit.mainTexture = effected.Black.rt;
            bloom.mainTexture = effected.Bloom.rt;
        }

        public void Init(MS unit, Vector4 color)
        {
            // Makes the cache here too, in case Init runs before Awake has made it.
            if (cache == null)
            {
                cache = new Dictionary<int, EffectedMS>();
            }

            EffectedMS effected;

            if (!cache.TryGetValue(unit.ms_id, out effected))
            {
                var UnlitCam = UnitCamera.CreateWithColor(unit.ms_id, size, size, color, 1, false, true);
                var bloomCam = UnitCamera.CreateWithBloom(unit.ms_id, size, size, 1, false, true);
                effected = new EffectedMS(unit.ms_id, UnlitCam, bloomCam);
                cache.Add(unit.ms_id, effected);
            }
            // Colours are set again on every call, so a cached unit takes the latest colour. The
            // bloom colour follows the unit's rarity.
            var blackComp = effected.Black.GetComponent<ChangeColor>();
            blackComp.color = color;
            blackComp.rt = effected.Black.rt;

            var bloomComp = effected.Bloom.GetComponent<ChangeColor>();
            bloomComp.color = RareBloomColorBuilder.GetColorByRarity(unit.rarity);
            bloomComp.rt = effected.Bloom.rt;
        }

        public void destroyUnits()
        {
            foreach (var effected in cache.Values)
            {
                effected.Destroy();
            }
            // After clearing, a later Init builds fresh cameras.
            cache.Clear();
        }
    
    }
}
