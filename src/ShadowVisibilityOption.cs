/*
 * Two shadow settings: shown at all times or hidden at all times.
 */
namespace DRADELOR {
    public enum ShadowVisibilityOption {
        ShowAlways,
        HideAlways,
    }
}
