using System;

namespace DRADELOR {
    /// <summary>
    /// Time as the game shows it: the device's local clock.
    /// </summary>
    public static class TimeEx {
        public static DateTime NowDateTime() {
            return DateTime.Now;
        }

        public static DateTime UnixTimeToDateTime(double unixTime) {
            return DateTimeOffset.FromUnixTimeMilliseconds((long)(unixTime * 1000)).LocalDateTime;
        }
    }
}
