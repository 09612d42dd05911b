/*
 * Init must run first: it keeps the tabs, gathers every gacha into a GachaList, sets up the three
 * tab buttons and the dots, and shows the starting tab. ShowTab fills gachas and feature for a tab
 * and selects its first gacha. Select sets current and fills the labels from it and from feature.
 * The draw button only emits current through OnDraw, and GachaManager decides what happens next.
 */
using System;
using System.Linq;
using DRADELOR.Model;
using DRADELOR.UI;
using UniRx;
using UnityEngine;

namespace DRADELOR.Gacha {
    /// <summary>
    /// The gacha top's screen: a tab per gacha type, banner dots over the tab's gachas, the
    /// tab's featured unit, the chosen gacha's name, text, price and rules (draws left, deadline,
    /// free hours), and the draw button. A gacha whose time_to_free is 0 has a free draw now and
    /// costs nothing; a negative one has none.
    /// </summary>
    public class GachaTopPresenter : MonoBehaviour {
        [SerializeField] HeaderCurrencyPresenter header;
        [SerializeField] UIButton unitTab;
        [SerializeField] UIButton normalTab;
        [SerializeField] UIButton eventTab;
        [SerializeField] UILabel gachaName;
        [SerializeField] UILabel gachaDescription;
        [SerializeField] UILabel gachaRules;
        [SerializeField] HighlightUnit highlightUnit;
        [SerializeField] PriceArea priceArea;
        [SerializeField] UIButton drawButton;
        [SerializeField] UIButton backButton;

        SliderFootIndices sliderFootIndices;
        readonly Subject<Model.Gacha> onDraw = new Subject<Model.Gacha>();
        DTO.gacha_tab[] tabs;
        GachaList gachaList;
        /// <summary>
        /// Starts empty, so a dot click before Init selects nothing.
        /// </summary>
        Model.Gacha[] gachas = new Model.Gacha[0];
        Model.Gacha current;
        FeaturedResource feature;

        public IObservable<Model.Gacha> OnDraw { get { return onDraw; } }

        void Awake() {
            sliderFootIndices = UIUtils.MakePrefab(Assets.Load<GameObject>("Prefabs/UI/Gacha/SliderFootIndices"), transform).GetComponent<SliderFootIndices>();
            // An empty tab leaves current null, so the button then sends nothing.
            drawButton.OnClickAsObservable().Where(_ => current != null).Subscribe(_ => onDraw.OnNext(current)).AddTo(this);
            backButton.OnClickAsObservable().Subscribe(_ => LevelManager.Instance.ChangeToMyPage()).AddTo(this);
        }

        public void Init(DTO.gacha_tab[] tabs, UIGachaType type) {
            this.tabs = tabs;
            // Tabs without a gacha list are skipped.
            gachaList = new GachaList(tabs.Where(t => t.m_gacha != null).SelectMany(t => t.m_gacha));
            InitTab(unitTab, UIGachaType.UNIT_GACHA);
            InitTab(normalTab, UIGachaType.NORMAL_GACHA);
            InitTab(eventTab, UIGachaType.EVENT_GACHA);
            // Each dot's own click: SelectedSliderIndex ignores a repeated index, which a tab change leaves behind.
            sliderFootIndices.GetComponentsInChildren<SliderItem>(true).Select(i => i.OnClieked).Merge().Subscribe(i => Select(i.index)).AddTo(this);
            // NONE falls back to the unit tab.
            ShowTab(type == UIGachaType.NONE ? UIGachaType.UNIT_GACHA : type);
        }

        public void OpenShop(ResourceType currency) {
            // Every currency but Coin opens the diamond shop.
            if (currency == ResourceType.Coin) header.OpenCoinShop(); else header.OpenDiamondShop();
        }

        static UIGachaType TypeOf(DTO.gacha_tab tab) {
            // A positive event_flag makes any tab an event tab; otherwise gacha_type is cast
            // straight, so its numbers must match UIGachaType's.
            return tab.event_flag > 0 ? UIGachaType.EVENT_GACHA : (UIGachaType)tab.gacha_type;
        }

        void InitTab(UIButton button, UIGachaType type) {
            // The first matching tab's title, or null when none matches.
            button.GetComponent<UILabel>().text = tabs.Where(t => TypeOf(t) == type).Select(t => t.title).FirstOrDefault();
            // A type with no gachas has its button hidden.
            button.gameObject.SetActive(gachaList.GetByType(type).Any());
            button.OnClickAsObservable().Subscribe(_ => ShowTab(type)).AddTo(this);
        }

        void ShowTab(UIGachaType type) {
            gachas = gachaList.GetByType(type).ToArray();
            // Takes the type's UNIT features with their tab's title and keeps the one with the
            // lowest order; other feature types never show.
            feature = tabs.Where(t => TypeOf(t) == type && t.feature != null)
                .SelectMany(t => t.feature.Select(f => new FeaturedResource(f, t.title)))
                .OrderBy(f => f.order).FirstOrDefault(f => f.getFeaturedType == GachaFeatureType.UNIT);
            if (feature != null) {
                highlightUnit.Show();
                highlightUnit.Set(feature);
            } else {
                highlightUnit.Hide();
            }
            // Given the last index, so three gachas give 2 and an empty tab gives -1.
            sliderFootIndices.SetIndices(gachas.Length - 1);
            Select(0);
        }

        void Select(int index) {
            // An index out of range or an empty tab gives null, and the labels then keep what they
            // showed before.
            current = gachas.ElementAtOrDefault(index);
            if (current == null) return;
            // Runs on each selection while the gacha's time_to_free is 0.
            if (current.TimeToFreeSeconds == 0) current.MorphToFree();
            sliderFootIndices.UpdateIndex(index);
            gachaName.text = current.Name;
            gachaDescription.text = current.Description;
            priceArea.Active(current.ResourceType, current.Price);
            // Each rule is its text or null; the nulls are dropped and the rest joined by line
            // breaks, so a free gacha with a deadline shows two lines.
            var rules = new[] {
                current.IsFreePrice ? Localization.Get("lbl_gacha_free") : null,
                current.IsRestGacha ? string.Format(Localization.Get("lbl_gacha_rest"), current.RestExecutionCount) : null,
                current.ToDate.HasValue ? string.Format(Localization.Get("lbl_gacha_until"), current.ToDate.Value.ToString("yyyy/MM/dd HH:mm"))
                    + (current.CheckExpiration ? "" : " " + Localization.Get("lbl_gacha_closed")) : null,
                feature != null && feature.FreeTimes.Any() ? string.Format(Localization.Get("lbl_gacha_freetime"), string.Join(", ", feature.FreeTimes.Select(f => f.ToFormatString()))) : null,
            };
            gachaRules.text = string.Join("\n", rules.Where(r => r != null));
        }
    }
}
