/// <summary>
/// Declares six integer-backed enumerations: IF_ACTION, IF_MENU_ID, PaymentMethod, PaymentState,
/// PLATFORM and SHOW_ERROR. They hold only named constants. Each member is numbered in declaration
/// order, counting up from the previous value or from an explicit one.
/// </summary>
public enum IF_ACTION
{
	/// <summary>
	/// NONE is -1, so SKIP_BRIEFING is 0. An uninitialized IF_ACTION therefore defaults to
	/// SKIP_BRIEFING, not NONE.
	/// </summary>
	NONE = -1,
	SKIP_BRIEFING,
	START_GAME,
	MAIN_MENU,
	PAUSE,
	RESTART,
	SPECIAL,
	SHOP,
	UPGRADE,
	SOUND,
	TWITTER,
	FACEBOOK,
	GAMECENTER,
	BUY_PLANT,
	BUY_SPEC,
	BUY_COIN,
	RESET_PROGRESS,
	BACK,
	BACK_ACHIEVEMENT,
	BUY_NEED_SPEC,
	SHOW_OFFER,
	BUY_SUPER,
	ADD_COINS,
	CANCEL_NOT_ENOUGHT,
	SELECT_LOCATION,
	FULL_VERSION,
	OPEN_LOCATION,
	EARTHQUAKE,
	QUIT,
	SMS,
	PAY_PAL,
	NO,
	DONATE,
	TEST_RATE,
	SECRET,
	APP_STORE,
	GOOGLE_PLAY,
	SCORES,
	FB_POPUP,
	VIDEO,
	REDEEM,
	DISCOUNT,
	CLOSE_POPUP,
	/// <summary>
	/// Takes the value 42; inserting a member above it shifts every later value and any integer
	/// already stored.
	/// </summary>
	FULLSCREEN_ADS
}
public enum IF_MENU_ID
{
	/// <summary>
	/// As with IF_ACTION, NONE is -1 and DEFAULT is 0, which is also the default value.
	/// </summary>
	NONE = -1,
	DEFAULT,
	ACHIEVEMENTS,
	CREDITS,
	GAME,
	MAIN_MENU,
	PAUSE,
	WIN,
	LOSE,
	SHOP1,
	SHOP2,
	SHOP3,
	GOT_ACHIEVEMENT,
	NEED_CHARGES,
	LEVEL_SELECT,
	UPGRADE,
	BRIEFING,
	LOADING,
	SHOP_SUCCESS,
	SHOP_OFFER,
	NOT_ENOUGH,
	INTRO,
	SHOP_WAIT,
	SHOP_FAIL,
	START_HINT,
	RESTART,
	EXIT,
	FADE,
	LOSER,
	LOCATION_SELECT,
	FULL_VERSION,
	PROPOSAL,
	FULL_VERSION_IN_GAME,
	QUIT,
	ANDROID_PAID,
	DONATE,
	SECRET_WIN,
	SECRET_PROPOSAL,
	WEB_PROPOSAL,
	ADDITIONAL_LIFE,
	FB_ERROR,
	SHOP_LIFE,
	OPEN_LOCATION,
	ADS_NO_INTERNET,
	ADS_NO_DATA,
	DISCOUNT,
	DISCOUNT_SUCCESS,
	TEMP_UPGRADE_SHOW,
	/// <summary>
	/// Takes the value 47, counting DEFAULT as 0.
	/// </summary>
	TEMP_UPGRADE_BUY
}
public enum PaymentMethod
{
	SMS,
	GOOGLE_APP_IN,
	PAYPAL,
	AMAZON,
	SAMSUNG
}
public enum PaymentState
{
	/// <summary>
	/// UNDEFINED is 0 and is the default value of a PaymentState.
	/// </summary>
	UNDEFINED,
	MONEY_CHARGED,
	PURCHASE_CONFIRMED,
	UNABLE_TO_RECEIVE_CONFIRM,
	CANCELLED,
	REFUNDED,
	FAILED
}
public enum PLATFORM
{
	/// <summary>
	/// UNKNOWN is -1, so AndroidPlayMarket is 0 and is the default value.
	/// </summary>
	UNKNOWN = -1,
	AndroidPlayMarket,
	iOS,
	Metro,
	Mac,
	Win
}
public enum SHOW_ERROR
{
	/// <summary>
	/// OK is 0, so an unset SHOW_ERROR reads as OK.
	/// </summary>
	OK,
	NO_CALLBACK,
	PREVIOUS_PROCESSING,
	INCORRECT_PARAMETERS,
	NOT_IPHONE
}
