/*
 * Exposes unit, parts, pilot, ship and item row arrays for logging.
 */
using DRADELOR.DTO;

namespace DRADELOR.Growthy {
    public interface ILoggableUpdateInfo {
        t_user_ms[] t_user_ms_list { get; }
        t_user_parts[] t_user_parts_list { get; }
        t_user_pilot[] t_user_pilot_list { get; }
        t_user_ship[] t_user_ship_list { get; }
        t_user_item[] t_user_item_list { get; }
    }

}
