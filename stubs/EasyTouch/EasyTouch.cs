// Stand-in for EasyTouch: its static gesture events and SetEnabled; a headless run raises pinches from the Player's `pinch in|out`.
using System;

/// <summary>One gesture as EasyTouch reports it.</summary>
public class Gesture
{
    /// <summary>How far the two fingers moved during this pinch step, in screen pixels (a size; the event tells in or out).</summary>
    public float deltaPinch;
}

public class EasyTouch
{
    public static event Action<Gesture> On_PinchIn, On_PinchOut, On_TouchDown2Fingers, On_LongTap, On_LongTapStart, On_LongTapEnd;

    static bool enabled = true;
    public static void SetEnabled(bool enable) => enabled = enable;

    /// <summary>The Player's `pinch in|out`: a two-finger touch, then one pinch step of <paramref name="delta"/> pixels.
    /// Returns false when EasyTouch is disabled or nothing listens to that pinch.</summary>
    public static bool Pinch(bool pinchOut, float delta = 20f)
    {
        var pinch = pinchOut ? On_PinchOut : On_PinchIn;
        if (!enabled || pinch == null) return false;
        On_TouchDown2Fingers?.Invoke(new Gesture());
        pinch(new Gesture { deltaPinch = delta });
        return true;
    }
}
