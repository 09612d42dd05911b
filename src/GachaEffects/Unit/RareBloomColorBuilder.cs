/*
 * Maps a unit rarity to a bloom Color, parsing the HTML hex table into a cache on the first call.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DRADELOR.GachaEffects.Unit
{
    public class RareBloomColorBuilder
    {
        static Dictionary<int, Color> rarityColors = new Dictionary<int, Color>();
        static bool IsInitialized = false;
        private static readonly Dictionary<int, string> hexColors = new Dictionary<int, string>()
        {
            {1, "#ffffff"},
            {2, "#00c0ff"},
            {3, "#ff9600"},
            {4, "#ff0871"},
            {5, "#ff0871"},
            {6, "#ff0871"},
        };

        public static Color GetColorByRarity(int rarity)
        {
            // The first call fills the cache; a string that fails to parse is skipped, leaving its
            // rarity absent.
            if (!IsInitialized)
            {
                Color color = default(Color);
                foreach (var pair in hexColors)
                {
                    if (ColorUtility.TryParseHtmlString(pair.Value, out color))
                    {
                        rarityColors.Add(pair.Key, color);
                    } 
                }
                IsInitialized = true;
            }
            // Rarities 4 to 6 share one colour; a rarity outside the table throws
            // KeyNotFoundException.
            return rarityColors[rarity];
        }
    }
}
