using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Master {
    /// <summary>An arena title, held from title_pt_need title points on.</summary>
    public class ArenaTitle {
        public int title_id, title_pt_need;
        public string name;

        public static IEnumerable<ArenaTitle> GetAll() {
            return MasterData.Rows<ArenaTitle>().OrderBy(r => r.title_pt_need);
        }

        /// <summary>The highest title reached with pt points.</summary>
        public static ArenaTitle GetByPt(int pt) {
            return GetAll().LastOrDefault(r => r.title_pt_need <= pt) ?? GetAll().FirstOrDefault();
        }

        /// <summary>The next title above pt points, or null at the top.</summary>
        public static ArenaTitle GetNextByPt(int pt) {
            return GetAll().FirstOrDefault(r => r.title_pt_need > pt);
        }
    }
}
