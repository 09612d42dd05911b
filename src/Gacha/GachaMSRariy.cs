using UnityEngine;

namespace DRADELOR.Gacha {
    /// <summary>
    /// A unit's rarity as a row of stars: the first rarity stars are lit, the others grey.
    /// </summary>
    public class GachaMSRariy : MonoBehaviour {
        [SerializeField] RariyStar[] stars;

        public void Init(int rarity) {
            for (var i = 0; i < stars.Length; i++) stars[i].SetHighlight(i < rarity);
        }
    }
}
