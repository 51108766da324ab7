	 /// <summary>
	 /// Holds per-platform configuration as static read-only properties, each backed by a field
	 /// that one private Init method fills. Most Init methods check whether current equals
	 /// PLATFORM.AndroidPlayMarket and otherwise fall back to null, an empty string or a fixed
	 /// value; a few assign the same value on every platform. The static constructor runs all
	 /// fourteen Init methods once for default(PLATFORM), and the current setter runs the same
	 /// fourteen again. Each Init reads only current and writes only its own fields, so their order
	 /// does not matter.
	 /// </summary>
	 public class APvDZ_Platform
	 {
	 		
			

	 		/// <summary>
	 		/// Every Init method reads this value. Setting it runs the static constructor first, so
	 		/// the setter computes the derived values again for the platform that is set.
	 		/// </summary>
	 		private static PLATFORM _current;
	 		public static PLATFORM current {
	 			get{
	 				return _current;
	 			}
	 			set{
	 				_current = value;
	 				// Every value is recomputed here, including those that do not depend on the
	 				// platform, so a value written into the public _isShopCoins field is reset.
	 				InitSocialLink(); InitSocial(); InitReviewLink(); InitGoogleAccountID(); InitPrefix();
	 				InitIsGameCenter(); InitIsShopCoins(); InitFlurryKey(); InitReviewLevelNumber();
	 				InitIsStandAlone(); InitBuyLink(); InitGooglePlay(); InitAd(); InitTapJoy();
	 			}
	 		}



			private static string[] _social_link;
			public static string[] social_link {
				get{
					return _social_link;
				}
			}
			
			
			private static void InitSocialLink(){
				
				// Only this platform gets the three links. Every other platform leaves social_link
				// null, so callers must check for null before indexing it.
				if(current == PLATFORM.AndroidPlayMarket)
					_social_link = new string[]{"http://app.example/android", "http://app.example/android","http://app.example/achiv/"};
				else
					_social_link = null;

			}
			
			private static string _fbAppId;
			public static string fbAppId {
				get{
					return _fbAppId;
				}
			}
			
			private static string _twKey;
			public static string twKey {
				get{
					return _twKey;
				}
			}
			
			private static string _twSecret;
			public static string twSecret {
				get{
					return _twSecret;
				}
			}
			/// <summary>
			/// The three social keys are set the same way whatever current is.
			/// </summary>
			private static void InitSocial(){

				_fbAppId = "YOUR_FACEBOOK_APP_ID";
				_twKey = "YOUR_TWITTER_KEY";
				_twSecret = "YOUR_TWITTER_SECRET";

				
			}


			private static string _review_link;
			public static string review_link {
				get{
					return _review_link;
				}
			}
				

			private static void InitReviewLink(){
				// The field is reset to empty first, so switching away from this platform clears
				// the link rather than keeping the old one.
				_review_link = string.Empty;
				
				if(current == PLATFORM.AndroidPlayMarket)
					_review_link = "https://play.google.com/store/apps/details?id=com.example.game";



			}

			private static string _google_accountid;
			public static string google_accountid {
				get{
					return _google_accountid;
				}
			}
				

			private static void InitGoogleAccountID(){
				_google_accountid = string.Empty;
				
				if(current == PLATFORM.AndroidPlayMarket)
					_google_accountid = "YOUR_GOOGLE_ANALYTICS_ACCOUNT_ID";


				
			}

			private static string _prefix;
			public static string prefix {
				get{
					return _prefix;
				}
			}

			
			
			
			private static void InitPrefix(){
				_prefix = string.Empty;
				
				if(current == PLATFORM.AndroidPlayMarket)
					_prefix = "zhiab";

			}

			private static bool _isGameCenter;
			public static bool isGameCenter {
				get{
					return _isGameCenter;
				}
			}
			
			
			
			
			private static void InitIsGameCenter(){
				
				_isGameCenter = false;

			}

			/// <summary>
			/// Unlike the other fields, this one is public and writable; the next set of current
			/// restores it through InitIsShopCoins.
			/// </summary>
			public static bool _isShopCoins;
			public static bool isShopCoins {
				get{
					return _isShopCoins;
				}
			}
			
			
			
			/// <summary>
			/// isShopCoins is always true after construction.
			/// </summary>
			private static void InitIsShopCoins(){
				
				_isShopCoins = true;
				
			}


			private static string _flurry_key;
			public static string flurry_key {
				get{
					return _flurry_key;
				}
			}

			
			
			
			private static void InitFlurryKey(){
				_flurry_key = string.Empty;
				
				if(current == PLATFORM.AndroidPlayMarket)
					_flurry_key = "YOUR_FLURRY_API_KEY";


			}

			private static int[] _review_level_numbers;
			public static int[] review_level_numbers {
				get{
					return _review_level_numbers;
				}
			}

			private static void InitReviewLevelNumber(){
				// A new array is built on each call, but the getter hands out this same instance,
				// so a caller that edits it changes what every other reader sees until current is
				// set again.
				_review_level_numbers = new int[]{7, 15, 30, 45, 60, 75, 90, 105, 120};
			}

			private static bool _isStandAlone;
			public static bool isStandAlone {
				get{
					return _isStandAlone;
				}
			}
			
			
			
			
			private static void InitIsStandAlone(){
				
				_isStandAlone = false;
			}


			private static string _buyLink;
			public static string buyLink {
				get{
					return _buyLink;
				}
			}
			
			private static void InitBuyLink(){
				
				// Both branches leave buyLink empty, so it is empty on every platform.
				_buyLink = string.Empty;
				
				if(current ==  PLATFORM.AndroidPlayMarket)
					_buyLink = string.Empty;
							

				
			}

			private static string _googlePlayId;
			public static string googlePlayId{
				get{
					return _googlePlayId;
				}
			}
				
			private static void InitGooglePlay(){
				_googlePlayId = "YOUR_GOOGLE_PLAY_APP_ID";
			}

			private static string _vungleAppId;
			public static string vungleAppId{
				get{
					return _vungleAppId;
				}
			}

			private static string _unityAdsAppId;
			public static string unityAdsAppId{
				get{
					return _unityAdsAppId;
				}
			}
			
			private static string[] _mopubId;
			public static string[] mopubId{
				get{
					return _mopubId;
				}
			}
			
			
			
			private static void InitAd(){
				
				// The ad identifiers fall back to null, not to an empty string as most other
				// fields do; mopubId holds two entries when set.
				_vungleAppId = _unityAdsAppId = null;
				_mopubId = null;
				if(
					(current == PLATFORM.AndroidPlayMarket) 
				)
				{
					_vungleAppId = "YOUR_VUNGLE_APP_ID";
					_unityAdsAppId = "YOUR_UNITY_ADS_APP_ID";
					_mopubId = new string[]{"YOUR_MOPUB_AD_UNIT_ID_1", "YOUR_MOPUB_AD_UNIT_ID_2"};
				}
				
			}

			private static string _tapjoyAppId;
			public static string tapjoyAppId{
				get{
					return _tapjoyAppId;
				}
			}

			private static string _tapjoyAppSecret;
			public static string tapjoyAppSecret{
				get{
					return _tapjoyAppSecret;
				}
			}
			private static void InitTapJoy(){
				// Both values are empty on other platforms and are set together on this one.
				_tapjoyAppId = string.Empty;
				_tapjoyAppSecret = string.Empty;

				
				if(current ==  PLATFORM.AndroidPlayMarket)
				{
					_tapjoyAppId = "YOUR_TAPJOY_APP_ID";
					_tapjoyAppSecret = "YOUR_TAPJOY_APP_SECRET";
				}
			}

	 static APvDZ_Platform(){
		 
		 	// This constructor runs once, before the first access to any static member, and
		 	// computes every value for the default platform.
		 	UnityEngine.Debug.Log("constructor APvDZ_Platform");
			
			InitSocialLink();
			
			InitSocial();
			
			InitReviewLink();

			InitGoogleAccountID();
			

			InitPrefix();

			InitIsGameCenter();

			InitIsShopCoins();

			InitFlurryKey();
			
			InitReviewLevelNumber();
			
			InitIsStandAlone();

			InitBuyLink();

			InitGooglePlay();

			InitAd();

			InitTapJoy();

	 }


}
