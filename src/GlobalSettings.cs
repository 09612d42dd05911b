/*
 * Holds fixed settings: two flags set to false, three empty string constants, and a changeable
 * login type that starts as GUEST.
 */
using SydaBex.Line;

namespace DRADELOR
{
	public static class GlobalSettings
	{
		public const bool SimulateDeviceForAPIRequest = false;
		public const string MID = "";
		public const string AccessToken = "";
		public const string VerifyToken = "";
		public static LoginType LoginType = LoginType.GUEST;
		public const bool UseFakeEvent = false;
	}
}
