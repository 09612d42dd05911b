using System;
using System.Globalization;

namespace DRADELOR.Growthy.Log
{
    public static class LogUtility
    {
        /// <summary>The device clock as the analytics records carry it (L_CDT).</summary>
        public static string GetClientDeviceTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
