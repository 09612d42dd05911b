using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Master {
    /// <summary>A symbol object on an area's map: at a symbol position, scaled by scaleRate percent.</summary>
    public class QuestNormalMapObject {
        public int area_no, positionNo, symbolId, scaleRate;

        public static IEnumerable<QuestNormalMapObject> GetsByAreaNo(int area_no) {
            return MasterData.Rows<QuestNormalMapObject>().Where(r => r.area_no == area_no);
        }
    }
}
