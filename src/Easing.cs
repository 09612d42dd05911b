namespace DRADELOR
{
    /// <summary>Easing curves: t is the time so far, b the start value, c the change, d the duration.</summary>
    public static class Easing
    {
        public static float EaseInQuint(float t, float b, float c, float d)
        {
            t /= d;
            return c * t * t * t * t * t + b;
        }
    }
}
