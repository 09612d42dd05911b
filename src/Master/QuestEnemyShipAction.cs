using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Master {
    public enum EnemyActionConditionType {
        First      = 1,
        Loop       = 2,
        HP         = 3,
        Time       = 4,
        Destructed = 5,
    }

    /// <summary>
    /// A scripted skill list of a mission enemy ship. value: HP per mille, seconds, or the
    /// destroyed unit's id, by condition_type; the higher priority wins.
    /// </summary>
    public class QuestEnemyShipAction {
        public int set_id, value, priority;
        public EnemyActionConditionType condition_type;
        public int[] attack_skill_list;

        public static IEnumerable<QuestEnemyShipAction> GetsBySetID(int set_id) {
            return MasterData.Rows<QuestEnemyShipAction>().Where(r => r.set_id == set_id);
        }
    }
}
