/*
 * Startup milestones for logging; after SPLASH at 0, each stage is a start (_S) and end (_E) pair
 * with consecutive values.
 */
namespace DRADELOR.Growthy {
	public enum SequentialEvent{
		SPLASH			= 0,

		LANG_SEL_S		= 1,
		LANG_SEL_E		= 2,

		SDK_INIT_S		= 3,
		SDK_INIT_E		= 4,

		SDK_LOGIN_S		= 5,
		SDK_LOGIN_E		= 6,

		CDN_DOWNLOAD_S	= 7,
		CDN_DOWNLOAD_E	= 8,

		SDK_VERIFY_S	= 9,	// TitleSceneでは行わないので、ちぐはぐなログになっている
		SDK_VERIFY_E	= 10,	// TitleSceneでは行わないので、ちぐはぐなログになっている

		GAME_LOGIN_S	= 11,	// TitleSceneでは行わないので、ちぐはぐなログになっている
		GAME_LOGIN_E	= 12,	// TitleSceneでは行わないので、ちぐはぐなログになっている

		TUTORIAL_S		= 13,
		TUTORIAL_E		= 14,
	}
}
