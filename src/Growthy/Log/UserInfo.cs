/*
 * Builds a flat dictionary that snapshots the current state of the APIManager and LocalUser
 * singletons and the tutorial status under fixed string keys. Several keys always hold a constant
 * zero or an empty string. The two optional arrays become values only when they hold at least one
 * entry.
 */
namespace DRADELOR.Growthy.Log
{
    using System.Collections.Generic;

    public static class UserInfo
    {
        /// <summary>
        /// A null or empty array is stored as an empty string, so both keys are present in every
        /// result; a non-empty array is stored by reference, not copied.
        /// </summary>
        public static Dictionary<string, object> Create(
            Dictionary<string, object>[] L_CHAR = null,
            Dictionary<string, object>[] L_ITEM = null)
        {
            // Each call reads the singletons afresh and dereferences Profile, Lv, Diamond, Coin
            // and Stamina directly, so all must exist before calling; Lv and the tutorial scene
            // number are stored as strings, while the totals stay numeric.
            return new Dictionary<string, object>()
            {
                { "L_MID", SydaBex.Line.APIManager.Instance.Profile.mid },
                { "L_ULV", DRADELOR.Model.LocalUser.Instance.Lv.Value.ToString() },
                { "L_PCASH", DRADELOR.Model.LocalUser.Instance.Diamond.Total.Value },
                { "L_FCASH", 0 },
                { "L_PGOLD", DRADELOR.Model.LocalUser.Instance.Coin.Total.Value },
                { "L_FGOLD", 0 },
                { "L_APNT", DRADELOR.Model.LocalUser.Instance.Stamina.PresentPoint.Value },
                { "L_FRN", 0 },
                { "L_LFRN", 0 },
                { "L_TUTORIAL", ((int)(DRADELOR.Tutorial.TutorialStatus.CurrentTutorialScene.Value)).ToString() },
                { "L_GID", string.Empty },
                { "L_GLV", 0 },
                { "L_GSTAT", string.Empty },
                {
                    "L_CHAR",
                    (L_CHAR == null || L_CHAR.Length == 0)
                        ? string.Empty
                        : (object)L_CHAR
                },
                {
                    "L_ITEM",
                    (L_ITEM == null || L_ITEM.Length == 0)
                        ? string.Empty
                        : (object)L_ITEM
                },
            };
        }
    }
}
