/*
 * One deck-member row keyed by a ulong ID: user, ship, deck number and unit ID.
 */
namespace DRADELOR.DTO {
	public struct t_user_deck_member {
        public ulong  id        ;
        public int    user_id   ;
        public int    ship_id   ;
        public DeckNo deck_no   ;
        public int    ms_id     ;
        public string created_at;
	}
}
