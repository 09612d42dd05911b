/*
 * Wraps gacha and featured-resource DTO records in models that derive display and eligibility
 * values from their raw fields. Gacha keeps the latest record and copies only its price into a
 * settable property, which MorphToFree can zero. Every other Gacha value, including dates parsed
 * from strings, is read from the record on each access. FeaturedResource parses its colours and
 * free-time windows once, in its constructor. It also builds a fresh FeatureUnit from the same
 * record on each request, and that FeatureUnit looks up the unit and any skill in master data.
 */
using DRADELOR.Tutorial;
using System;
using System.Linq;
using DRADELOR.Gacha;
namespace DRADELOR.Model
{
    public class Gacha
    {
        /// <summary>
        /// Holds the record last passed to Update; every property except Price reads straight from
        /// it, so replacing it changes them all at once.
        /// </summary>
        private DTO.m_gacha m_gacha;

        public Gacha(DTO.m_gacha m_gacha)
        {
            Update(m_gacha);
        }

        public int GachaId
        {
            get
            {
                return m_gacha.gacha_id;
            }
        }
        public GachaType GachaType
        {
            get
            {
                return (DRADELOR.Model.GachaType)m_gacha.gacha_type;
            }
        }

        public UIGachaType ToUIGachaType
        {
            // An event gacha always maps to EVENT_GACHA; otherwise GachaType's numeric value is
            // cast directly, so a non-event type maps to the UIGachaType with the same number.
            get { return IsEvent ? UIGachaType.EVENT_GACHA : (UIGachaType)GachaType; }
        }

        public string Name
        {
            get
            {
                return m_gacha.name;
            }
        }
        public string Description
        {
            get
            {
                return m_gacha.description;
            }
        }
        public bool IsEvent
        {
            get
            {
                // Any positive flag counts as an event; zero or negative does not.
                return m_gacha.event_flag > 0;
            }
        }
        public int MaxDrawNum
        {
            get
            {
                return m_gacha.max_draw_num;
            }
        }
        public ResourceType ResourceType
        {
            get
            {
                return (DRADELOR.ResourceType)m_gacha.resource_type;
            }
        }
        public DateTime FromDate
        {
            get
            {
                // The string is parsed on every read, so a malformed from_date throws here rather
                // than in the constructor.
                return DateTime.Parse(m_gacha.from_date);
            }
        }
        public DateTime? ToDate
        {
            get
            {
                // A null or empty to_date means no end date, which CheckExpiration treats as never
                // expired.
                return String.IsNullOrEmpty(m_gacha.to_date) ? (DateTime?)null : DateTime.Parse(m_gacha.to_date);
            }
        }
        /// <summary>
        /// Set from the record by Update and lowered to zero by MorphToFree; a later Update
        /// restores the record's price.
        /// </summary>
        public int Price { get;private set;}
        public int ExecutionCount
        {
            get
            {
                return m_gacha.execution_count;
            }
        }
        public bool IsFreePrice
        {
            get { return Price == 0; }
        }

        public bool IsRestGacha
        {
            get
            {
                // An execution_count of -1 marks an unlimited gacha; any other value, including 0,
                // counts as limited.
                return m_gacha.execution_count != -1;
            }
        }
        public DateTime? DiscountFromDate { get { return String.IsNullOrEmpty(m_gacha.discount_from_date) ? (DateTime?)null : DateTime.Parse(m_gacha.discount_from_date); } }
        public DateTime? DiscountToDate { get { return String.IsNullOrEmpty(m_gacha.discount_to_date) ? (DateTime?)null :DateTime.Parse(m_gacha.discount_to_date); } }
        public int RestExecutionCount { get { return m_gacha.rest_execution_count; } }
        public int TimeToFreeSeconds { get { return m_gacha.time_to_free; } }



        /// <summary>
        /// 無料チケット使用時に自身を無料化する
        /// </summary>
        public void MorphToFree()
        {
            // Only Price changes, so IsFreePrice stays true until the next Update.
            Price = 0;
        }

        public bool CanDraw { get {
                // Tutorial mode bypasses both the remaining-count check and the expiry check.
                if (TutorialStatus.IsTutorialMode) { return true; }
                // Only a remaining count of exactly 0 blocks drawing; positive and negative counts
                // both pass.
                return RestExecutionCount!=0 && CheckExpiration;
        } }

        public bool CheckExpiration{ get {
                var todate = ToDate;
                if (!todate.HasValue) { return true; }
                var to = ToDate.Value;
                var now = TimeEx.NowDateTime();
                var com = DateTime.Compare(now, to);
                // Compare yields 1 only when now is later than the end, so the gacha stays
                // drawable up to and including the exact end instant.
                return com != 1;
            } }
        public void Update(DTO.m_gacha m_gacha)
        {
            // The record is replaced first and Price is then reset from it, undoing any earlier
            // MorphToFree.
            this.m_gacha = m_gacha;
            Price = m_gacha.price;
        }

        /// <summary>
        /// Any gacha allowing more than one draw maps to SEQUENTIAL, otherwise SINGLE.
        /// </summary>
        public GachaExecutionType GachaExecutionType { get { return MaxDrawNum > 1 ? GachaExecutionType.SEQUENTIAL : GachaExecutionType.SINGLE; } }
    }
    public class FeatureUnit
    {
        public readonly bool ShouldUseWinAnimation;
        public readonly Master.MS Unit;
        public readonly Master.MSSkill skill;
        public readonly bool UseSkillEffect;
        public FeatureUnit(DTO.FeaturedResource r)
        {
            // Only a flag of exactly 1 enables the skill effect.
            UseSkillEffect = r.skill_effect_flag == 1;
            // A skill_id of 0 means no skill, so the win animation is used and skill stays null.
            ShouldUseWinAnimation = r.skill_id == 0;
            Unit = Master.MS.Get(r.resource_id);
            if (!ShouldUseWinAnimation)
            skill = Master.MSSkill.Get(r.resource_id, r.skill_id);
            else
            skill = null;
        }

        public string SkillPrefabName
        {
            get
            {
                // Returns null when there is no skill; otherwise it prefixes the prefab name, so a
                // prefab named Fire gives S_Fire.
                if (skill == null) return null;
                return string.Format("S_{0}", skill.prefab_name);
            }
        }
    }
    public class FeaturedResource
    {
        /// <summary>
        /// Kept for order, image_path and for building a FeatureUnit on demand.
        /// </summary>
        private DTO.FeaturedResource resource;
        public FeaturedResource(DTO.FeaturedResource resource, string title= null)
        {
            this.resource = resource;
            CatchCopy = resource.catch_copy;
            var catch_color = new UnityEngine.Color();
            // An unparsable text colour falls back to white; catch_color is reused as the out
            // target for the outline parse below, which falls back the same way.
            if (UnityEngine.ColorUtility.TryParseHtmlString(resource.text_color, out catch_color))
            {
                CatchCopyColor = catch_color;
            }
            else {
                CatchCopyColor = UnityEngine.Color.white;
            }

            if (UnityEngine.ColorUtility.TryParseHtmlString(resource.text_out_line, out catch_color))
            {
                CatchCopyOutlineColor = catch_color;
            }
            else
            {
                CatchCopyOutlineColor = UnityEngine.Color.white;
            }



            // A null free_time list becomes an empty array, so FreeTimes is never null.
            FreeTimes = resource.free_time!=null?resource.free_time.Select(ft=>new FreeTime(ft.from_time,ft.to_time)).ToArray():new FreeTime[0];
            Title = !String.IsNullOrEmpty(title) ? title : String.Empty;

        }
        public class FreeTime{
            public readonly DateTime fromDate, toDate;
            public FreeTime(string from_date, string to_date) {
                // Both bounds are parsed eagerly, so a malformed time throws inside the
                // FeaturedResource constructor.
                fromDate = DateTime.Parse(from_date);
                toDate = DateTime.Parse(to_date);
            }

            public string ToFormatString() {
                // Only the 24-hour time is kept and the date is dropped, so bounds at 12:00 and
                // 13:30 give "12:00 〜 13:30".
                var from = fromDate.ToString("HH:mm");
                var to = toDate.ToString("HH:mm");
                return string.Format("{0} 〜 {1}", from, to);
            }
        }
        public FeatureUnit GetFeatureUnit
        {
            get
            {
                // Each read builds a new FeatureUnit, repeating its master lookups.
                return new FeatureUnit(resource);
            }
        }
        public GachaFeatureType getFeaturedType { get {
            // A present image path selects the image presentation; a null or empty path falls back
            // to the unit.
            if (String.IsNullOrEmpty(resource.image_path))
            {
                return GachaFeatureType.UNIT;
            }
            else
            {
                return GachaFeatureType.IMAGE;
            }
        } }

        public int order{get{
                return resource.order;
        }}
        public string image_path { get {
                return resource.image_path;
        } }
        public string CatchCopy { get; private set; }
        public string Title { get; private set; }
        public UnityEngine.Color CatchCopyColor { get; private set; }
        public UnityEngine.Color CatchCopyOutlineColor { get; private set; }
        public FreeTime[] FreeTimes { get; private set; }

    }
}
