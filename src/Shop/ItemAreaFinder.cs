/*
 * Returns the ItemArea component on the child of the configured parent that belongs to a shop
 * type. COIN and any unlisted type fall back to the Normal child.
 */
using UnityEngine;

namespace DRADELOR.Shop
{
    public class ItemAreaFinder : MonoBehaviour
    {
        /// <summary>
        /// Itemの親のTransform
        /// </summary>
        [SerializeField]
        private Transform parentTransform;

        public ItemArea Find(ShopType type)
        {
            Transform shopTransform = null;
            switch (type)
            {
                case ShopType.ARENA:
                    shopTransform = parentTransform.FindChild("PVP");
                    break;
                case ShopType.EX:
                    shopTransform = parentTransform.FindChild("EX");
                    break;
                case ShopType.COIN:
                default:
                    shopTransform = parentTransform.FindChild("Normal");
                    break;
            }

            // The named child must exist. If it does not, FindChild returns null and this access
            // throws.
            return shopTransform.gameObject.GetComponent<ItemArea>();
        }
    }
}
