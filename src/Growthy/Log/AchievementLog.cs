/*
 * Builds the field dictionary for an achievement log entry. The tag is always MISSION and the
 * result always SUCCESS; the user's level is written as a string and the device time comes from
 * LogUtility. L_CAT and L_ANM default to empty.
 */
using System.Collections.Generic;
using DRADELOR.Model;

namespace DRADELOR.Growthy.Log
{
	public static class AchievementLog
	{
		public static class L_TAG
		{
			public const string MISSION = "MISSION";
		}
		
		public static class L_ARLT
		{
			public const string SUCCESS = "SUCCESS";
			public const string FAIL = "FAIL";
		}
		
		public static Dictionary<string, object> Create(string L_CAT="", string L_ANM="")
		{
			return new Dictionary<string, object> ()
			{ 
				{ "L_LOGTYPE", "ACHIEVEMENT" }, 
				{ "L_TAG", L_TAG.MISSION }, 
				{ "L_ULV", LocalUser.Instance.Lv.Value.ToString() }, 
				{ "L_CAT", L_CAT }, 
				{ "L_ANM", L_ANM }, 
				{ "L_ARLT", L_ARLT.SUCCESS }, 
				{ "L_CDT", LogUtility.GetClientDeviceTime() }
			};
		}
	}
}
