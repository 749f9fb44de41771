/// <summary>
/// Holds compile-time constants shared across the game: the environment mode, scene, level and
/// stage numbers, stage button states, character sprite indices, language codes, storage key
/// strings, default volumes, sound indices, share text, ad types, a ranking id and store links.
/// Because these are const fields, their values are built into the code that reads them when it
/// compiles, so changing one needs that code rebuilt.
/// </summary>
public class CommonConsts {
	public const string ENV_MODE_DEVELOP = "develop";
	public const string ENV_MODE_STAGING = "staging";
	public const string ENV_MODE_PRODUITION = "production";
	/// <summary>
	/// The active mode; it holds the same string as ENV_MODE_PRODUITION, and ENV_MODE_DEVELOP and
	/// ENV_MODE_STAGING are the other values it can be compared against.
	/// </summary>
	public const string ENV_MODE = "production";

	public const int SCENE_MENU = 0;
	public const int SCENE_GAME = 1;

	public const int LEVEL_NORMAL = 1;
	public const int LEVEL_HARD = 2;
	public const int LEVEL_SUPER_HARD = 3;
	/// <summary>
	/// LEVEL_COUNT equals the highest level number because level numbers start at 1, not 0.
	/// </summary>
	public const int LEVEL_COUNT = 3;
	public const int STAGE_COUNT = 16;
	public const int PLATFORM_IDX_GOAL = 9;

	public const int STAGE_BTN_STATE_0 = 0;
	public const int STAGE_BTN_STATE_1 = 1;
	public const int STAGE_BTN_STATE_2 = 2;
	public const int STAGE_BTN_STATE_3 = 3;
	/// <summary>
	/// The lock state comes after the four numbered states 0 to 3, so it never overlaps them.
	/// </summary>
	public const int STAGE_BTN_STATE_LOCK = 4;

	public const int CHARA_IDX_BASE = 0;
	public const int CHARA_IDX_READY = 1;
	public const int CHARA_IDX_JUMP = 2;

	public const int LANG_JPN = 1;
	public const int LANG_ENG = 2;

	public const int TUTRIAL_PAGE_COUNT = 6;

	public const string KEY_IS_SHOW_TUTRIAL = "__IS_SHOW_TUTRIAL__";
	public const string KEY_IS_FIRST_PLAY = "__IS_FIRST_PLAY__";

	public const string KEY_SOUND_BGM = "__SOUND_BGM__";
	public const string KEY_SOUND_SE = "__SOUND_SE__";

	/// <summary>
	/// These three keys end in a single underscore, unlike the complete keys wrapped in double
	/// underscores, so they read as prefixes that take a suffix.
	/// </summary>
	public const string KEY_LEVEL_IS_ACTIVE = "__LEVEL_IS_ACTIVE_";
	public const string KEY_STAGE_IS_ACTIVE = "__STAGE_IS_ACTIVE_";
	public const string KEY_STAGE_POINT = "__STAGE_POINT_";

	public const string KEY_SELECT_LEVEL = "__SELECT_LEVEL__";
	public const string KEY_SELECT_STAGE = "__SELECT_STAGE__";

	public const string KEY_IS_REVIEW = "__IS_REVIEW__";

	public const string KEY_PLAY_COUNT = "__PLAY_COUNT__";
	public const string KEY_TOP_COUNT = "__TOP_COUNT__";

	public const string KEY_PREFIX = "__";

	/// <summary>
	/// Default volumes as fractions: 0.4 for music and 0.7 for sound effects.
	/// </summary>
	public const float INIT_SOUND_BGM = 0.4f;
	public const float INIT_SOUND_SE = 0.7f;

	public const int BGM_IDX_COMMON = 0;
	public const int BGM_IDX_GAME = 1;

	public const int SE_IDX_CLEAR = 0;
	public const int SE_IDX_CLICK = 1;
	public const int SE_IDX_GAME_OVER = 2;
	public const int SE_IDX_JUMP = 3;

	public const string SHARE_MSG_JPN = "じゃんぴんぐパンダのたぷたぷ！おススメだよ！！";
	public const string SHARE_MSG_ENG = "Jumping Taputapu the Panda is Recommend!!";
	public const string SHARE_URL = "http://mitarel.example/apps/jumping-taputapu";

	/// <summary>
	/// The IDX_ values follow the order of the first seven ID_ strings below.
	/// </summary>
	public const int IDX_SHIWAKE = 1;
	public const int IDX_PENGUIN = 2;
	public const int IDX_GAZELLE = 3;
	public const int IDX_HOKKAIDO = 4;
	public const int IDX_EDAMAME = 5;
	public const int IDX_KAPPA = 6;
	public const int IDX_JUMPERK = 7;

	public const int ADMOB_TYPE_BANNER = 1;
	public const int ADMOB_TYPE_INTER = 2;

	public const string RANKING_STAGE_CLEAR = "jumping-taputapu-stage-clear";

	// other maaker app
	public const string BASE_URL 		= "https://play.google.com/store/apps/details?id=";
	/// <summary>
	/// BASE_URL ends in a query parameter that takes an ID_ value, and this footer starts with
	/// &amp; so it adds a further parameter after that value.
	/// </summary>
	public const string BASE_URL_FOOTER = "&referrer=utm_source%3Djumping-taputapu_free";
	public const string ID_SHIWAKE 		= "jp.fennerel.superjumperk";
	public const string ID_PENGUIN 		= "jp.fennerel.superjumperk";
	public const string ID_GAZELLE 		= "jp.fennerel.gazellepunch";
	public const string ID_HOKKAIDO 	= "jp.fennerel.hokkaido";
	public const string ID_EDAMAME 		= "jp.fennerel.edamameter";
	public const string ID_KAPPA 		= "jp.fennerel.infinitykappa";
	public const string ID_JUMPER 		= "jp.fennerel.superjumperk";
	public const string ID_JUMPTAPTAP 	= "jp.fennerel.jumpingtaputapu";

	// インモバ
	public const string IMB_PUBLISHER_ID 		= "YOUR_PUBLISHER_ID";
	public const string IMB_MEADIA_ID 			= "YOUR_MEDIA_ID";
	public const string IMB_SPOT_BANNER_ID 		= "YOUR_BANNER_SPOT_ID";
	public const string IMB_SPOT_INTER_ID 		= "YOUR_INTERSTITIAL_SPOT_ID";
	public const string IMB_SPOT_TEXT_ID 		= "YOUR_TEXT_SPOT_ID";
	public const string IMB_RECOMMEND_URL		= "http://www.imcontent.biz/panda_and_lp/panda_list.php?pkgname=com.panda.default_a";

}
