/*
 * Copies a friend's id, name and level from a reply row.
 */
using System;

namespace DRADELOR.Model
{
    /// <summary>A game friend, as chosen on the friend screens.</summary>
    public class Friend : IDisposable
    {
        /// <summary>
        /// The values are copied once and never changed.
        /// </summary>
        public Friend(DTO.friend friend)
        {
            UserID = friend.user_id;
            Name = friend.name;
            Lv = friend.lv;
        }

        public int UserID { get; private set; }
        public string Name { get; private set; }
        public int Lv { get; private set; }

        /// <summary>
        /// Holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
