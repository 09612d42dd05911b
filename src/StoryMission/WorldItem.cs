/*
 * One world button in the world-select carousel. Create instantiates the prefab, and Init applies
 * the series' access state to the background texture and color and passes the series id to the
 * logo. On every frame, Update measures the button's NGUI-space distance from the screen center
 * and chooses a scale, a depth tier and the highlight. ChangeDepthLevel turns that tier into draw
 * depths and a gray mask. Clicks are passed on only while the button is in the centered tier.
 */
using System;
using DG.Tweening;
using DRADELOR.Model;
using DRADELOR.Master;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.StoryMission
{
    public class WorldItem : MonoBehaviour
    {
        public static WorldItem Create(Series series)
        {
            var path = "Prefabs/UI/StoryMission/BaseWorldBtn";
            var go = Instantiate(Assets.Load<GameObject>(path));
            var world = go.GetComponent<WorldItem>();
            world.Init(series);
            return world;
        }

        #region UI要素

        [SerializeField]
        int _index;

        public Series Series { get; private set; }

        [SerializeField]
        UITexture bgTex;

        [SerializeField]
        LogoIcon seriesTex;

        [SerializeField]
        UITexture hightlightSprite;

        [SerializeField]
        UISprite decorSprite;

        [SerializeField]
        UITexture GrayMask;

        [SerializeField]
        UIButton btn;

        #endregion

        [SerializeField]
        UITexture uiBgTexture;

        [SerializeField]
        Texture grayTexture;

        [SerializeField]
        Texture normalTexture;

        WorldDepth mDepth;

        readonly Color normalBackgroundColor = new Color(0, 210 / 255f, 1f, 1);

        readonly Color grayBackgroundColor = new Color(189 / 255f, 189 / 255f, 189 / 255f, 1f);

        /// <summary>
        /// Clicks are filtered on mDepth, so only the item that Update last put in the THIRD tier
        /// emits; taps on side items are dropped. Each read of this property builds a new
        /// observable chain.
        /// </summary>
        public IObservable<WorldItem> OnClickAsObservable
        {
            get { return btn.OnClickAsObservable().Where((_) => mDepth == WorldDepth.THIRD).Select(_ => this); }
        }

        public bool CanAccess { get; private set; }

        Vector2 center = Vector2.zero;

        void Awake()
        {
            var screen = UIUtils.GetNGUIScreen();

            // The center is computed once in Awake, so Update measures distances against the
            // screen size at that moment.
            center = new Vector2(screen.x / 2, screen.y / 2);
        }


        public void Init(Series series)
        {
            Series = series;

            CanAccess = series.CanAccess;
            if (CanAccess)
            {
                uiBgTexture.mainTexture = normalTexture;
                uiBgTexture.color = normalBackgroundColor;
            }
            else
            {
                uiBgTexture.mainTexture = grayTexture;
                uiBgTexture.color = grayBackgroundColor;
            }

            seriesTex.SeriesId.Value = new int [] { series.series_id };
        }


        void Update()
        {
            // 測距
            var myPosition = UIUtils.UnityPositionToNGUI(gameObject);

            // For example, a distance of 80 gives scale 1 and THIRD, 180 gives 0.9 and SECOND, and
            // 300 gives 0.7 and FIRST. A distance of exactly 250 matches no branch and keeps the
            // previous state.
            var distance = (center - myPosition).magnitude;

            if (distance < 100)
            {
                // 中央にあるとき
                transform.DOScale(1, 0.25F);
                ChangeDepthLevel(WorldDepth.THIRD);

                // Only an accessible series gets the highlight, even when it is centered.
                if (Series.CanAccess)
                {
                    ShowHighlight();
                }
                else
                {
                    HideHighlight();
                }
            }
            else if (distance < 250)
            {
                // 中央から左か右にあるとき
                transform.DOScale(0.9F, 0.25F);
                ChangeDepthLevel(WorldDepth.SECOND);
                HideHighlight();
            }
            else if (distance > 250)
            {
                // ほぼ端へ移動した時
                transform.DOScale(0.7F, 0.25F);
                ChangeDepthLevel(WorldDepth.FIRST);
                HideHighlight();
            }
        }

        public void ShowHighlight()
        {
            hightlightSprite.gameObject.SetActive(true);
        }

        public void HideHighlight()
        {
            hightlightSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// For the tier's value d, the layers stack upward as background d, decor d+1, highlight
        /// d+2, logo d+3 and gray mask d+4, so the mask covers the whole button. The mask is
        /// darkest for FIRST (alpha 170/255), lighter for SECOND (130/255) and hidden for THIRD.
        /// </summary>
        public void ChangeDepthLevel(WorldDepth depth)
        {
            // Stored for the click filter in OnClickAsObservable.
            mDepth = depth;

            bgTex.depth = (int)depth;
            GrayMask.depth = (int)depth + 4;
            seriesTex.depth = (int)depth + 3;
            hightlightSprite.depth = (int)depth + 2;
            decorSprite.depth = (int)depth + 1;

            switch (depth)
            {
                case WorldDepth.FIRST:
                    GrayMask.gameObject.SetActive(true);
                    GrayMask.color = new Color(0f, 0f, 0f, 170 / 255f);
                    break;
                case WorldDepth.SECOND:
                    GrayMask.gameObject.SetActive(true);
                    GrayMask.color = new Color(0f, 0f, 0f, 130 / 255f);
                    break;
                case WorldDepth.THIRD:
                    GrayMask.gameObject.SetActive(false);
                    break;
            }

        }
    }
}
