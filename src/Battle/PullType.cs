namespace DRADELOR.Battle
{
    public enum PullType
    {
        Small,
        Large,
    }
}
