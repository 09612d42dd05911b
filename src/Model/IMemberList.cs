/*
 * Editable member list keyed by unit ID; its reactive TotalPower hides the int version declared in
 * IReadOnlyMemberList.
 */
using UniRx;
using System.Collections;
using System.Collections.Generic;

namespace DRADELOR.Model {
    public interface IMemberList : IEnumerable, IReadOnlyMemberList { 
        bool Add( int ms_id );
        bool Remove( int ms_id );

        ReadOnlyReactiveProperty<int> TotalPower { get; }
    }
}
