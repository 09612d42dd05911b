namespace DRADELOR {
    /// <summary>Distance of an attack: Short uses the pilot's Fight, Long the pilot's Fire.</summary>
    public enum RangeType {
        Short,
        Long,
    }
}
