namespace DRADELOR.Model
{
    /// <summary>m_gacha.gacha_type; the values equal UIGachaType's UNIT_GACHA and NORMAL_GACHA.</summary>
    public enum GachaType
    {
        Unit   = 1,
        Normal = 2,
    }
}
