/*
 * Two named options for moving motion control: Auto and VernierAlways.
 */
namespace DRADELOR {
    public enum MovingMotionControlOption {
        Auto,
        VernierAlways,
    }
}
