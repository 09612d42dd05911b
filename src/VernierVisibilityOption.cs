/*
 * Vernier visibility: automatic, always shown or always hidden.
 */
namespace DRADELOR {
    public enum VernierVisibilityOption {
        Auto       = 0,
        ShowAlways = 1,
        HideAlways = 2,
    }
}
