using System.Collections.Generic;

namespace DRADELOR.Growthy.Log {
	public static class SocialLog {
		public static class L_TAG {
			public const string SOCIAL = "SOCIAL";
		}

		public static class L_RSN {
			/// <summary>
			/// 친구초대장 보내기
			/// </summary>
			public const string SEND_INVITE = "SEND_INVITE";
			/// <summary>
			/// 친구초대장 받기
			/// </summary>
			public const string ACCEPT_INVITE = "ACCEPT_INVITE";
			/// <summary>
			/// 가챠 자랑하기
			/// </summary>
			public const string SHOW_OFF = "SHOW_OFF";
			/// <summary>
			/// 친구 도와주기. - 만약 내가 도움준 사람이 다시도움을 줬다면 GET_HELP로 구분한다.
			/// </summary>
			public const string HELP_FRIEND = "HELP_FRIEND";
			/// <summary>
			/// 친구에게 - 도움 받기.
			/// </summary>
			public const string GET_HELP = "GET_HELP";
			/// <summary>
			/// 선물 하기.
			/// </summary>
			public const string SEND_PRESENT = "SEND_PRESENT";
			/// <summary>
			/// 선물 받기.
			/// </summary>
			public const string RECEIVE_PRESENT = "RECEIVE_PRESENT";
		}

		/// <summary>
		/// Builds a SOCIAL record. Both arguments default to empty strings, so a record can be
		/// built without naming a friend.
		/// </summary>
		public static Dictionary<string, object> Create(string L_RSN = "", string L_FRN_MID = "") {
			var log = new Dictionary<string, object>();
			log.Add("L_LOGTYPE", "SOCIAL");
			log.Add("L_TAG", "SOCIAL");
			// The level is read from the local user at call time and stored as a string, so
			// LocalUser.Instance must be available before this is called.
			log.Add("L_ULV", DRADELOR.Model.LocalUser.Instance.Lv.Value.ToString());
			log.Add("L_RSN", L_RSN);
			log.Add("L_FRN_MID", L_FRN_MID);
			log.Add("L_CDT", LogUtility.GetClientDeviceTime());
			return log;
		}
	}
}
