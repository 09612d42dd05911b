/*
 * Gacha feature kinds: unit or image.
 */
namespace DRADELOR.Model {

    public enum GachaFeatureType {
        UNIT,
        IMAGE
    }
}
