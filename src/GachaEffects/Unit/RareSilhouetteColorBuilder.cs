/*
 * Maps a unit rarity to a silhouette colour as a Vector4, built once from an HTML hex table into a
 * cache on the first call.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DRADELOR.GachaEffects.Unit
{
    public class RareSilhouetteColorBuilder
    {
        static Dictionary<int, Vector4> rarityColors = new Dictionary<int, Vector4>();
        static bool IsInitialized = false;
        private static readonly Dictionary<int, string> hexColors = new Dictionary<int, string>()
        {
            {1, "#000000"},
            {2, "#ffffff"},
            {3, "#ffe68a"},
            {4, "#ffa4cb"},
            {5, "#ffa4cb"},
            {6, "#ffa4cb"},
        };

        public static Vector4 GetColorByRarity(int rarity)
        {
            if (!IsInitialized)
            {
                Color color = default(Color);
                foreach (var pair in hexColors)
                {
                    if (ColorUtility.TryParseHtmlString(pair.Value, out color))
                    {
                        // The parsed Color converts implicitly to a Vector4 as (r, g, b, a).
                        rarityColors.Add(pair.Key, color);
                    } 
                }
                IsInitialized = true;
            }

            // Rarities 4 to 6 share an entry; an unknown or unparsed rarity throws
            // KeyNotFoundException.
            return rarityColors[rarity];
        }
    }
}
