/*
 * Weapon kinds: none, bullet or beam.
 */
namespace DRADELOR {
    public enum WeaponType {
        None   = 0,
        Bullet = 1,
        Beam   = 2,
    }
}
