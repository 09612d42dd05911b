using System.Collections;
using System.Collections.Generic;

namespace DRADELOR.Model {
    /// <summary>
    /// Read-only indexed list of Unit members with a count and a total power.
    /// </summary>
    public interface IReadOnlyMemberList : IEnumerable, IEnumerable<Unit> { 
        Unit this[int index] {get;}
        int Count { get; }
        int TotalPower { get; }
    }
    
}
