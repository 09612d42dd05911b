namespace DRADELOR.Model
{
    /// <summary>
    /// Who or what sent a present. The numbers are the server's present_type values.
    /// </summary>
    public enum PresentType
    {
        Friend = 2,
        Reward = 3,
        Early = 4,
    }

    public static class PresentTypeExtensions
    {
        /// <summary>The sender line of a present box cell.</summary>
        public static string ToLabelText(this PresentType type)
        {
            switch (type)
            {
                case PresentType.Friend: return Localization.Get("lbl_friend_friendpresent");
                case PresentType.Reward: return Localization.Get("lbl_presentbox_reward");
                case PresentType.Early:  return Localization.Get("lbl_presentbox_early");
                default:                 return Localization.Get("lbl_presentbox_admin");
            }
        }
    }
}
