/*
 * Holds the signed-in player's state in a singleton that exists from type load. The currencies,
 * stamina, arena and level are objects created once and updated in place, so subscriptions to them
 * last across loads. The asset lists and decks are rebuilt on every Fill, so code holding an older
 * list keeps stale data. Update(t_user_status) applies only the status part of any reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRADELOR.DTO;
using UniRx;

namespace DRADELOR.Model
{
    /// <summary>
    /// The signed-in player: filled from the Load reply (Update(Load)), then kept current by the
    /// parts of other replies. Until Load it is an empty user.
    /// </summary>
    public class LocalUser
    {
        /// <summary>
        /// Created when the type is first used, so Instance is never null.
        /// </summary>
        public static LocalUser Instance { get; private set; } = new LocalUser();

        /// <summary>
        /// Writable only here; outside code sees the read-only views.
        /// </summary>
        readonly ReactiveProperty<int> lv = new ReactiveProperty<int>();
        readonly ReactiveProperty<int> restFriendInvitationCount = new ReactiveProperty<int>();

        LocalUser()
        {
            Lv = lv.ToReadOnlyReactiveProperty();
            RestFriendInvitationCount = restFriendInvitationCount.ToReadOnlyReactiveProperty();
            // These are never replaced, which is what keeps UI subscriptions working after a
            // reload.
            Coin = new Currency(0);
            Diamond = new Currency(0);
            ExPoint = new Currency(0);
            Stamina = new Stamina();
            UserArena = new Arena();
            // Filling from the default Load makes every list and deck exist before the first reply
            // arrives.
            Fill(default(Load));
        }

        public int UserID { get; private set; }
        public string Name { get; private set; }
        public ReadOnlyReactiveProperty<int> Lv { get; private set; }
        public Currency Coin { get; private set; }
        public Currency Diamond { get; private set; }
        public Currency ExPoint { get; private set; }
        public Stamina Stamina { get; private set; }
        public Arena UserArena { get; private set; }
        public PilotList UserPilotList { get; private set; }
        public UnitList UserMSList { get; private set; }
        public ShipList UserShipList { get; private set; }
        public PartsList UserParts { get; private set; }
        public ItemList UserItems { get; private set; }
        public QuestList UserQuest { get; private set; }
        public UnlockList UserUnlockList { get; private set; }
        public Dictionary<DeckNo, UserDeck> UserDeckList { get; private set; }
        public ReadOnlyReactiveProperty<int> RestFriendInvitationCount { get; private set; }

        /// <summary>Replaces everything with the Load reply.</summary>
        public void Update(Load load)
        {
            Fill(load);
        }

        void Fill(Load load)
        {
            Update(load.t_user_status);
            // The arena is updated in place, and a null arena part is skipped.
            UserArena.Update(load.t_user_arena);
            // Pilots first: units find their pilot in this list.
            UserPilotList = new PilotList(load.t_user_pilot, load.t_user_pilot_skill);
            UserMSList = new UnitList(load.t_user_ms, load.t_user_ms_skill);
            UserShipList = new ShipList(load.t_user_ship);
            UserParts = new PartsList(load.t_user_parts);
            // Only the item and unlock arrays are replaced by empty ones when null; the other
            // lists get the rows as given.
            UserItems = new ItemList(load.t_user_item ?? new t_user_item[0]);
            UserQuest = new QuestList(load.t_user_quest);
            UserUnlockList = new UnlockList(load.t_user_unlock ?? new t_user_unlock[0]);
            var members = load.t_user_deck_member ?? new t_user_deck_member[0];
            // Every DeckNo gets a deck, even one without members. Distinct is needed because
            // Enum.GetValues returns aliased values twice, and ToDictionary would throw on the
            // repeated key. Decks are built last because they look up the unit and ship lists just
            // made.
            UserDeckList = Enum.GetValues(typeof(DeckNo)).Cast<DeckNo>().Distinct()
                .ToDictionary(no => no, no => new UserDeck(no, members, UserMSList, UserShipList));
        }

        /// <summary>A reply without the status (user_id 0) changes nothing.</summary>
        public void Update(t_user_status t_user_status)
        {
            // A status of user_id 0 is taken as no status at all, so a default status changes
            // nothing.
            if (t_user_status.user_id == 0) return;
            UserID = t_user_status.user_id;
            Name = t_user_status.name;
            lv.Value = t_user_status.lv;
            // Each currency is updated in place, and its Total pushes the new value to its
            // subscribers.
            Coin.Update(t_user_status.coin);
            Diamond.Update(t_user_status.diamond);
            ExPoint.Update(t_user_status.ex_pt);
            Stamina.Update(t_user_status.latest_stamina);
        }

        public void SetRestFriendInvitationCount(int count)
        {
            // Never set by Load; it keeps whatever count was set last.
            restFriendInvitationCount.Value = count;
        }
    }
}
