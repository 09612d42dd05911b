/*
 * Builds one deck from the member rows of the matching deck number. The units follow the row
 * order, with ids missing from the unit list dropped, and the ship is that of the first row whose
 * ship id is in the ship list, or null if none is.
 */
using System.Collections.Generic;
using System.Linq;
using DRADELOR.DTO;

namespace DRADELOR.Model
{
    /// <summary>One of the user's decks, built from its deck member rows.</summary>
    public class UserDeck : ReadOnlyDeck
    {
        public UserDeck(DeckNo deckNo, IEnumerable<t_user_deck_member> rows, UnitList units, ShipList ships)
            : base(rows.Where(r => r.deck_no == deckNo).Select(r => units.FirstOrDefault(u => u.ID == r.ms_id)).Where(u => u != null),
                   rows.Where(r => r.deck_no == deckNo).Select(r => ships.FirstOrDefault(s => s.ID == r.ship_id)).FirstOrDefault(s => s != null))
        {
        }
    }
}
