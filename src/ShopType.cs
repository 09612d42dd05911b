/*
 * Shop kinds, numbered from one: COIN, ARENA, EX and EVENT.
 */
namespace DRADELOR
{
    public enum ShopType
    {
        COIN = 1,
        ARENA = 2,
        EX = 3,
        EVENT = 4
    }
}
