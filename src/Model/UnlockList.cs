using System.Collections.Generic;
using System.Linq;

namespace DRADELOR.Model
{
    public partial class UnlockList : CustomList<Unlock>
    {
        public UnlockList(IEnumerable<DTO.t_user_unlock> t_user_unlock_list)
        {
            // Builds one Unlock per enum value except NONE, sorting GUIDE first by giving it key 0
            // while the others sort by their numeric value.
            var unlockTypes = System.Enum.GetValues(typeof(UnlockType))
                .Cast<UnlockType>()
                .Where(type => type != UnlockType.NONE)
                .OrderBy(type => type == UnlockType.GUIDE ? 0 : (int)type)
                .Select(type => new Unlock(type));
            list.AddRange(unlockTypes);
            // Runs only after every entry exists, so the user rows reach a full list.
            Update(t_user_unlock_list);
        }

        public override void Dispose()
        {
            // Disposes each entry before the base list.
            foreach (var unlock in list)
            {
                unlock.Dispose();
            }
            base.Dispose();
        }
    }
}
