using System.Collections.Generic;

namespace DRADELOR {
    /// <summary>
    /// Meta information kept with a history entry, telling the scene returned to what to reopen.
    /// </summary>
    public static class SpecialTransitionMetaFactory {
        /// <summary>Reopen the character detail of that user's characters, left from the scene from.</summary>
        public static Dictionary<string, object> BuildCharacterDetailMetaInformation(int userId, Scene from) {
            return new Dictionary<string, object> { { "type", "CharacterDetail" }, { "user_id", userId }, { "from", from } };
        }
    }
}
