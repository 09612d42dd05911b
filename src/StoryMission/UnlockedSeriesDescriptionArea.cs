/*
 * Fills the description panel for an accessible series: the clear-rate area, the name and
 * description labels, and the main pilot's cut-in texture, which is assigned once its asynchronous
 * load completes. WorldSelectContainer shows this panel as its IDescriptionArea when a series can
 * be accessed.
 */
using DRADELOR.Master;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.StoryMission
{
    public class UnlockedSeriesDescriptionArea : MonoBehaviour, IDescriptionArea
    {
        /// <summary>
        /// 世界の主人公のテクスチャ
        /// </summary>
        [SerializeField]
        UITexture seriesMainPilotIcon = null;

        [SerializeField]
        UILabel seriesNameLabel;

        [SerializeField]
        UILabel seriesDescriptionLabel;

        [SerializeField]
        ClearRateArea clearRateArea;

        public void Show(Series series)
        {
            clearRateArea.Init(series);
            seriesDescriptionLabel.text = series.description;
            seriesNameLabel.text = series.name;

            // The load subscription is bound to this component's lifetime by AddTo.
            Assets.LoadFromAssetBundleAsync<Texture>(Path.ToPilotCutInTexture(series.pilot_id), this, false, false, AssetBundlesEx.AssetBundleManagerEx.LoadPriority.Normal)
                .Subscribe(tex => seriesMainPilotIcon.mainTexture = tex)
                .AddTo(this);
        }
    }
}
