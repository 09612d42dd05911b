/*
 * Identifies a dropping enemy by ID and wave, together with its drop list of resource pairs.
 */
using DRADELOR.Model;

namespace DRADELOR.Battle {
    public interface IItemDroppable {
        int EnemyID { get;  }
        int WaveNo { get; }
        ResourcePair[] DropList { get; }
    }

}
