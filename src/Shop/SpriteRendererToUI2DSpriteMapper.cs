/*
 * Copies the SpriteRenderer's current sprite into the UI2DSprite every frame and pins its depth,
 * so an animated renderer shows through the UI sprite.
 */
using UnityEngine;

namespace DRADELOR.Shop
{
    [RequireComponent(typeof(UI2DSprite))]
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteRendererToUI2DSpriteMapper : MonoBehaviour
    {
        private SpriteRenderer spriteRenderer;
        private UI2DSprite ui2dSprite;

        [SerializeField]
        private int ui2dspriteDepths;


        void Awake()
        {
        	spriteRenderer = GetComponent<SpriteRenderer>();
            ui2dSprite = GetComponent<UI2DSprite>();
        }


        void Update()
        {
            ui2dSprite.nextSprite = spriteRenderer.sprite;
            ui2dSprite.depth = ui2dspriteDepths;

        }
    }
}
