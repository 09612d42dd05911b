/*
 * One star of a rarity row that switches its sprite between a lit and a gray image. The sprite is
 * fetched in Awake, so SetHighlight works only after Awake has run.
 */
using UnityEngine;
using DRADELOR.DTO;

namespace DRADELOR.Gacha
{
    public class RariyStar : MonoBehaviour
    {
        [SerializeField]
        private int _index;
        UISprite sprite;

        void Awake()
        {
            sprite = GetComponent<UISprite>();
        }

        /// <summary>
        /// Set in the inspector; code can read it but not change it.
        /// </summary>
        public int index
        {
            get
            {
                return _index;
            }
        }

        /// <summary>
        /// <para>hightlight or de-highlight specific star</para>
        /// </summary>
        /// <param name="visible"></param>
        public void SetHighlight(bool visible)
        {
            if (visible)
                sprite.spriteName = "Rarity";
            else
                sprite.spriteName = "RarityGray";
        }
    }
}
