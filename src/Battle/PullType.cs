/*
 * Declares no values, so only the default 0 exists.
 */
namespace DRADELOR.Battle
{
    public enum PullType
    {
    }
}
