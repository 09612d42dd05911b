/*
 * Lists three knockback kinds, numbered from zero in declaration order.
 */
namespace DRADELOR {
    public enum KnockbackType {
        Small,
        Large,
        Push,
    }
}
