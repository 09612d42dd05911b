/*
 * Coin, Diamond and ArenaPoint each get their own sprite name; every other currency type gets
 * ImgIconExPoint.
 */
using UnityEngine;

namespace DRADELOR.Common.UI {
    /// <summary>
    /// The sprite of one currency.
    /// </summary>
    public class VariableCurrencyIcon : MonoBehaviour {
        [SerializeField] UISprite sprite;

        public void Init(ResourceType type) {
            sprite.spriteName = type == ResourceType.Coin ? "IconCoin" : type == ResourceType.Diamond ? "IconRuby" : type == ResourceType.ArenaPoint ? "ArenaPoint" : "ImgIconExPoint";
        }
    }
}
