namespace DRADELOR {
    /// <summary>
    /// Kind of a reward or price. The numbers are the server's resource_type values.
    /// </summary>
    public enum ResourceType {
        Parts      = 1,
        Unit       = 2,
        Blueprint  = 3,
        Coin       = 4,
        Diamond    = 5,
        ArenaPoint = 6,
        EXPoint    = 7,
        Pilot      = 8,
    }

    public static class ResourceTypeExtensions {
        /// <summary>
        /// Display name of a resource: the master row's name for items, units, blueprints and
        /// pilots (empty when the row is missing), the currency label otherwise.
        /// </summary>
        public static string GetName(this ResourceType type, int id) {
            switch (type) {
                case ResourceType.Parts:      return Master.Item.Get(id)?.name ?? "";
                case ResourceType.Unit:       return Master.MS.Get(id)?.name ?? "";
                case ResourceType.Blueprint:  return string.Format(Localization.Get("lbl_common_blueprint"), Master.MS.Get(id)?.name ?? "");
                case ResourceType.Pilot:      return Master.Pilot.Get(id)?.name ?? "";
                case ResourceType.Coin:       return Localization.Get("lbl_common_coin");
                case ResourceType.Diamond:    return Localization.Get("lbl_common_diamond");
                case ResourceType.ArenaPoint: return Localization.Get("lbl_common_arenapoint");
                default:                      return Localization.Get("lbl_common_expoint");
            }
        }
    }
}
