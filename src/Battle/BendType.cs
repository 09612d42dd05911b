/*
 * Kinds of bend; Large is the only one declared.
 */
namespace DRADELOR.Battle
{
    public enum BendType
    {
        Large,
    }
}
