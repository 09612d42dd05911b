namespace DRADELOR {
    /// <summary>Deck slot number as the server sends it (t_user_deck_member.deck_no).</summary>
    public enum DeckNo {
        Deck1 = 1,
    }
}
