/*
 * Values shown for a unit's grade-up: identity, level cap, grade and rarity, total power, combat
 * stats, and the IDs of new skills.
 */
namespace DRADELOR.Model {
	public struct gradeup_display_params {
        /// <summary>
        /// The constant -1 named for a hidden star; it belongs to the type and is not stored in any
        /// instance.
        /// </summary>
        public const int HIDE_STAR = -1;

        public int      UnitId           ;
        public int      LimitLv          ;
        public int      grade            ;
        public int      rarity           ;
        public int      totalPower       ;
        public int      hp               ;
        public int      beamAtk          ;
        public int      bulletAtk        ;
        public int      beamDef          ;
        public int      bulletDef        ;
        public int      criticalRate     ;
        public int      criticalDammage  ;
        public int      hit              ;
        public int      dodge            ;
        public int      speed            ;
        public int      energyRecover    ;
        public int[]    newSkills        ;
	}
}
