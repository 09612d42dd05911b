namespace DRADELOR.Battle
{
    public enum BendType
    {
        Small,
        Large,
    }
}
