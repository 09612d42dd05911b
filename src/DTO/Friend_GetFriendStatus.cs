/*
 * Friend detail reply: identity properties for one friend plus deck, MS, skill, parts set, pilot
 * and ship records. ToTUserFriend builds a friend entry from the identity part alone, so this
 * reply can feed code that works with the friend type used by Friend_GetChannelFriendList.
 */
namespace DRADELOR.DTO
{   
    public struct Friend_GetFriendStatus:IResponse
    {
        #region IResponse Members

        public int res_status
        {
            get;
            set;
        }

        public int sv
        {
            get;
            set;
        }

        public string err_msg
        {
            get;
            set;
        }

        public int now
        {
            get;
            set;
        }

        #endregion

        public t_user_deck_member[] t_user_deck_member;
        public t_user_ms[] t_user_ms_list;
        public t_user_ms_skill[] t_user_ms_skill_list;
        public t_user_parts_set[] t_user_parts_set_list;
        public t_user_pilot[] t_user_pilot_list;
        public t_user_pilot_skill[] t_user_pilot_skill_list;
        public t_user_ship t_user_ship;
        /// <summary>
        /// Creates a new friend and copies friend_id, name, user_id, lv, image_url and
        /// present_cool_time into it; the deck, MS, skill, parts, pilot and ship data are not
        /// carried over. A status with lv 30 yields a friend with lv 30 and the same five other
        /// values.
        /// </summary>
        public friend ToTUserFriend()
        {
            friend result = new friend();
            result.friend_id = this.friend_id;
            result.name = this.name;
            result.user_id = this.user_id;
            result.lv = this.lv;
            result.image_url = this.image_url;
            result.present_cool_time = this.present_cool_time;            
            return result;
        }

        public string friend_id
        {
            get;
            set;
        }
        public int user_id
        {
            get;
            set;
        }
        public string name
        {
            get;
            set;
        }
        public string image_url
        {
            get;
            set;
        }
        public int lv
        {
            get;
            set;
        }
        public int present_cool_time
        {
            get;
            set;
        }
    }
}
