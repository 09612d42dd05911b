/*
 * Ship record struct that exposes ship_id through a read-only ID property for ICharacter, with lv,
 * max_lv, rarity and plan_cnt as auto-properties.
 */
using DRADELOR.Model;

namespace DRADELOR.DTO
{
    public struct t_user_ship : ICharacter 
    {
        public int ship_id;
        public int user_id;
        public string created_at;

        /// <summary>
        /// Computed from ship_id on each read, so assigning ship_id changes ID.
        /// </summary>
        public int ID
        {
            get
            {
                return ship_id;
            }
        }

        public int lv
        {
            get;set;
        }

        public int max_lv
        {
            get;
            set;
        }

        public int rarity
        {
            get;
            set;
        }

        public int plan_cnt
        {
            get;
            set;
        }
    }
}
