/*
 * Filters the held gacha models into event, unit and normal groups, and GetByType picks the group
 * that matches a UI gacha type.
 */
using System.Linq;
using System.Collections.Generic;
using DRADELOR.Gacha;

namespace DRADELOR.Model
{
    public class GachaList : CustomList<Gacha>
    {
        public GachaList(IEnumerable<DTO.m_gacha> m_gacha_list)
        {
            Update(m_gacha_list);

        }

        public IEnumerable<Gacha> GetEvent() {
            // The filters are lazy, so they reflect the list's contents when the result is
            // enumerated.
            return this.Where(a => a.IsEvent);
        }

        public IEnumerable<Gacha> GetUnit()
        {
            // Event gachas are excluded here and in GetNormal, so an event gacha appears only
            // under GetEvent, whatever its GachaType.
            return this.Where(a => a.GachaType == GachaType.Unit&&!a.IsEvent);
        }

        public IEnumerable<Gacha> GetNormal()
        {
            return this.Where(a => a.GachaType == GachaType.Normal&&!a.IsEvent);
        }

        public IEnumerable<Gacha> GetByType(UIGachaType type) {
            switch (type)
            {
                case DRADELOR.Gacha.UIGachaType.NORMAL_GACHA:
                    return GetNormal();
                case DRADELOR.Gacha.UIGachaType.UNIT_GACHA:
                    return GetUnit();
                case DRADELOR.Gacha.UIGachaType.EVENT_GACHA:
                    return GetEvent();
                default:
                    // Any other UI type yields null rather than an empty sequence.
                    return null;
            }
        }
    }
}
