/*
 * Shows a price next to a currency icon and hides it again: Active sets the icon for the resource
 * type, writes the price and turns the object on, while Deactive only turns it off.
 */
using UnityEngine;
using DRADELOR.DTO;
using UniRx;

namespace DRADELOR.Gacha
{
    public class PriceArea : MonoBehaviour
    {
        [SerializeField]
        UILabel priceLabel;

        [SerializeField]
        UISprite currencySprite;

        /// <summary>
        /// <para>active PriceArea</para>
        /// </summary>
        /// <param name="type"></param>
        /// <param name="price"></param>
        public void Active(ResourceType type, int price)
        {
            // Only Coin and Diamond change the icon; any other type keeps whatever sprite was set
            // before.
            if (type == ResourceType.Coin)
            {
                currencySprite.spriteName = "IconCoin";
            }
            else if (type == ResourceType.Diamond)
            {
                currencySprite.spriteName = "IconRuby";
            }
            priceLabel.text = price.ToString();

            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// <para>deactive PriceArea</para>
        /// </summary>
        public void Deactive()
        {
            this.gameObject.SetActive(false);
        }
    }
}
