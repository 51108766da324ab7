/*
 * Stores play statistics in a local SQLite database and forwards each tracked action as an
 * analytics event through FlurryBinding.LogEvent. Init must run before any other member, since
 * every query goes through the database it opens. StartLevel must run before UseSpec or a level
 * win, which read the per-level special counts it creates. Level results go to the LEVELS table as
 * win and lose tallies, while other actions pass through CountedEvent, which upserts a row in
 * EVENT_COUNT and attaches its running totals to the event. DataTable and DataRow hold query
 * results as column-name lookups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SqliteException : Exception
{
	public SqliteException(string message) : base(message) { }
}

public class ApplicationStatistics : Singleton<ApplicationStatistics> {
	/// <summary>
	/// Member names are concatenated into the SQL as table names, so renaming a member points the
	/// queries at a different table.
	/// </summary>
	private enum TABLE {
		LEVELS,
		EVENT_COUNT
	};
	
	private SqliteDatabase _sqlDB;

	public static void Init(){
		Instance._sqlDB = new SqliteDatabase("ApplicationStatistics.db"); 
		try{
			// The UNIQUE constraints on Level and Id are what let the later INSERT OR IGNORE
			// statements act as upserts. Any exception from creating the tables is caught and
			// dropped.
			Instance._sqlDB.ExecuteScript(
				"CREATE TABLE IF NOT EXISTS " + TABLE.LEVELS + " (" +
				"Level				integer NOT NULL UNIQUE," +
				"LoseCount			integer NOT NULL DEFAULT 0," +
				"WinCount			integer NOT NULL DEFAULT 0);" +
				"CREATE TABLE IF NOT EXISTS " + TABLE.EVENT_COUNT + " (" +
				"Id						varchar(30)	NOT NULL UNIQUE," +
				"Count					integer		NOT NULL DEFAULT 0," +
				"CountPerSession		integer		NOT NULL DEFAULT 0);"
			);
		}catch{
			
		}
	}
	
	public override void OnDestroy() {
		if( Instance != null && Instance._sqlDB != null ) {
			// Zeroes every per-session counter, so countPerSession in the next session's events
			// counts from 1 again.
			Instance._sqlDB.ExecuteScript( "UPDATE " + TABLE.EVENT_COUNT + " SET CountPerSession = 0" );
		}
		base.OnDestroy();
	}
	
	public static int GetMaxLevel() {
		DataTable rawData = Instance._sqlDB.ExecuteQuery( "SELECT max(Level) FROM " + TABLE.LEVELS + "" );
		// Returns 0 when there is no row or the max(Level) value reads as null, which DataRow also
		// returns for a missing column. With levels 0, 3 and 5 stored, it returns 5.
		return rawData.Rows.Count > 0 && rawData.Rows[ 0 ][ "max(Level)" ] != null ? (int)rawData.Rows[ 0 ][ "max(Level)" ] : 0;
	}
	
	/// <summary>
	/// Indexed by special id, parallel to _specNames; this stays null until StartLevel runs.
	/// </summary>
	private static int[] _specCount;
	private static string[] _specNames = {
		"Airstrike",
		"Untouchable",
		"First_Aid"
	};

	public static void StartLevel() {
		// A fresh zeroed array per level, so Bag_lost reports only the uses in the current level.
		_specCount = new int[_specNames.Length];
	}
	public static void WinLoseLevel( bool win, int number, bool passAll, int fertelizerCount, int starForLevel, int starForLocation, int starTotal ) {
		// number is zero-based, and the events report number + 1. The row is inserted if missing
		// and then the chosen column is incremented, so attempt counts include this result: a
		// first win on index 4 logs lvl 5 and attempt 1.
		string col = win ? "WinCount" : "LoseCount";
		//Upsert - http://www.sqlite.org/lang_UPSERT.html
		Instance._sqlDB.ExecuteScript( "INSERT OR IGNORE INTO " + TABLE.LEVELS + " (Level) VALUES (" + number + ");" +
			"UPDATE " + TABLE.LEVELS + " SET " + col + " = " + col + " + 1 WHERE Level LIKE " + number + ";" );
		
		if( win ) {
			FlurryBinding.LogEvent( "Level_win", new Dictionary<string, string>() {
				{ "lvl", ( number + 1 ).ToString() },
				{ "attempt", GetWinCount( number ).ToString() }
			} );
			if( passAll ) {
				FlurryBinding.LogEvent( "Game_Repeate", new Dictionary<string, string>() {
					{ "lvl", ( number + 1 ).ToString() },
					{ "attempt", GetWinCount( number ).ToString() }
				} );
			}
			// Builds the names of the used specials, each followed by a space, e.g. "Airstrike
			// First_Aid " when specials 0 and 2 were used.
			string use = string.Empty;
			if( _specCount[ 0 ] > 0 )
				use += _specNames[ 0 ] + " ";
			if( _specCount[ 1 ] > 0 )
				use += _specNames[ 1 ] + " ";
			if( _specCount[ 2 ] > 0 )
				use += _specNames[ 2 ] + " ";
			FlurryBinding.LogEvent( "Bag_lost", new Dictionary<string, string>() {
				{ "count", fertelizerCount.ToString() },
				{ "lvl", ( number + 1 ).ToString() },
				{ "use", use },
				{ _specNames[ 0 ], _specCount[ 0 ].ToString() },
				{ _specNames[ 1 ], _specCount[ 1 ].ToString() },
				{ _specNames[ 2 ], _specCount[ 2 ].ToString() }
			} );
			FlurryBinding.LogEvent( "LevelStars", new Dictionary<string, string>() {
				{ "count", GetWinCount( number ).ToString() },
				{ "lvl", ( number + 1 ).ToString() },
				{ "forLvl", starForLevel.ToString() },
				{ "forLoc", starForLocation.ToString() },
				{ "total", starTotal.ToString() }
			} );
		} else {
			FlurryBinding.LogEvent( "Level_lose", new Dictionary<string, string>() {
				{ "lvl", ( number + 1 ).ToString() },
				{ "attempt", GetLoseCount( number ).ToString() }
			} );
		}
	}
	
	public static int GetWinLoseCount( bool win, int number ) {
		string col = win ? "WinCount" : "LoseCount";
		DataTable rawData = Instance._sqlDB.ExecuteQuery( "SELECT " + col + " FROM " + TABLE.LEVELS + " WHERE Level LIKE " + number );
		// Returns 0 when the level has no row yet; the value is read through the first column
		// name.
		return rawData.Rows.Count > 0 ? (int)rawData.Rows[ 0 ][ rawData.Columns[ 0 ] ] : 0;
	}
		
	// win/lose per Level
	public static void WinLevel( int number, bool passAll, int fertelizerCount, int starForLevel, int starForLocation, int starTotal ) {
        WinLoseLevel( true, number, passAll, fertelizerCount, starForLevel, starForLocation, starTotal );
	}
	public static int GetWinCount( int number ) {
		return GetWinLoseCount( true, number );
	}
	
	public static void LoseLevel( int number, bool passAll, int fertelizerCount ) {
		// The lose branch of WinLoseLevel reads neither passAll nor fertelizerCount, and the star
		// values are passed as zeros.
		WinLoseLevel( false, number, passAll, fertelizerCount, 0, 0, 0 );
	}
	public static int GetLoseCount( int number ) {
		return GetWinLoseCount( false, number );
	}
	
	// уникальные события, флёрри + бд
	private static void CountedEvent( string eventId, Dictionary<string, string> parameters = null, bool needMaxLevel = true ) { 
		// Doubling single quotes keeps the id a valid SQL string literal.
		string safeId = eventId == null ? eventId : eventId.Replace( "'", "''" );
		//Upsert - http://www.sqlite.org/lang_UPSERT.html
		Instance._sqlDB.ExecuteScript( "INSERT OR IGNORE INTO " + TABLE.EVENT_COUNT + " (Id) VALUES ('" + safeId + "');" +
			"UPDATE " + TABLE.EVENT_COUNT + " SET Count = Count + 1, CountPerSession = CountPerSession + 1 WHERE Id LIKE '" + safeId + "';" );
		// The row exists here because of the insert above, so a first-ever call reports count 1
		// and countPerSession 1.
		DataTable data = Instance._sqlDB.ExecuteQuery( "SELECT Count, CountPerSession FROM " + TABLE.EVENT_COUNT + " WHERE Id LIKE '" + safeId + "'" );
		if( parameters == null ) {
			// A caller's dictionary is filled in place. Dictionary.Add throws on a duplicate key,
			// which is why callers that supply their own lvl pass needMaxLevel as false.
			parameters = new Dictionary<string, string>();
		}
		parameters.Add( "count", data.Rows[ 0 ][ "Count" ].ToString() );
		parameters.Add( "countPerSession", data.Rows[ 0 ][ "CountPerSession" ].ToString() );
		if( needMaxLevel ) {
			// Reports one past the highest level with a recorded result, in the same one-based
			// form as lvl elsewhere.
			parameters.Add( "lvl", ( GetMaxLevel() + 1 ).ToString() );
		}
	FlurryBinding.LogEvent( eventId, parameters );
	}
	public static void OpenOfferWall() {
		CountedEvent( "OpenOfferWall", new Dictionary<string, string>(){
				{ "internet", Application.internetReachability.ToString() }
			}, true );
	}
					
	public static void UseSpec( int id, int level ) {
		// id must be 0, 1 or 2, an index into _specNames, and the increment needs StartLevel to
		// have run.
		_specCount[ id ]++;
		CountedEvent( "Bonus_use_" + _specNames[ id ], new Dictionary<string, string>(){
				{ "lvl", ( level + 1 ).ToString() }
			}, false );
	}
	
	public static void OpenNotEnought( string reason ) {
		CountedEvent( "Shown_popup_not_enought", new Dictionary<string, string>(){
				{ "reason", reason }
			}, true );
	}
	
	public static void NoMoreLives( string reason ) {
		CountedEvent( "Shown_no_more_lives", new Dictionary<string, string>(){
				{ "reason", reason }
			}, true );
	}

	public static void ClickBuyUpgrade(string what) {
		CountedEvent( "Click_buy_upgrade", new Dictionary<string, string>(){
				{ "what", what }
			}, true );
	}

	public static void BoughtUpgrade(string what) {
		CountedEvent( "Bought_upgrade", new Dictionary<string, string>(){
				{ "what", what }
			}, true );
		FirstBuy( what );
	}

	public static void ClickBuyBonus(string what, string from) {
		CountedEvent( "Click_buy_bonus", new Dictionary<string, string>(){
				{ "what", what },
				{ "from", from }
			}, true );
	}

	public static void BoughtBonus(string what, string from) {
		CountedEvent( "Bought_bonus", new Dictionary<string, string>(){
				{ "what", what },
				{ "from", from }
			}, true );
		FirstBuy( what );
	}
	
	public static void ClickBuyContinue(int number) {
		// Converts the zero-based level index to the one-based number that is reported.
		number++;
		CountedEvent( "Click_buy_game_continue", new Dictionary<string, string>(){
				{ "lvl", number.ToString() }
			}, false );
		FirstBuy( "Continue" );
	}

	public static void BoughtContinue(string from, int number) {
		number++;
		CountedEvent( "Bought_game_continue", new Dictionary<string, string>(){
				{ "from", from },
				{ "lvl", number.ToString() }
			}, false );
		FirstBuy( "Game_continue" );
	}

	public static void ClickBuyCoins(string what, string from) {
		CountedEvent( "Click_buy_coins", new Dictionary<string, string>(){
				{ "what", what },
				{ "from", from }
			}, true );
	}

	public static void BoughtCoins(string what, string from) {
		CountedEvent( "Bought_coins", new Dictionary<string, string>(){
				{ "what", what },
				{ "from", from }
			}, true );
	}
	private static void FirstBuy(string what) {
		// Id is UNIQUE, so each count is 0 or 1. The event therefore fires only after some coin
		// purchase, and only until First_buy_after_purchase has been recorded once: at most once
		// per database.
		if( (int)Instance._sqlDB.ExecuteQuery( 
			"SELECT count(count) FROM `EVENT_COUNT` where Id = 'Bought_coins'" ).Rows[ 0 ][ "count(count)" ] > 0 && 
				(int)Instance._sqlDB.ExecuteQuery( 
			"SELECT count(count) FROM `EVENT_COUNT` where Id = 'First_buy_after_purchase'" ).Rows[ 0 ][ "count(count)" ] <= 0  ) {
			CountedEvent( "First_buy_after_purchase", new Dictionary<string, string>(){
				{ "what", what }
			}, true );
		}
	}

	public static void OpenLocation(string reason, int number) {
		number++;
		CountedEvent( "Open_location", new Dictionary<string, string>(){
				{ "method", reason },
				{ "number", number.ToString() }
			}, false );
	}

	public static void RestoreLifes(string reason) {
		CountedEvent( "Restore_lifes", new Dictionary<string, string>(){
				{ "method", reason }
			}, true );
	}

	public static void RestartLevel(string reason, int number) {
		number++;
		CountedEvent( "Restart_level", new Dictionary<string, string>(){
				{ "method", reason },
				{ "lvl", number.ToString() }
			}, false );
	}

	public static void Click(IF_ACTION action, int value, IF_MENU_ID menuId, int number ) {
		number++;
		// value tells apart buttons that share an action; combinations not matched below log
		// nothing.
		switch( menuId ) {
			case IF_MENU_ID.PAUSE:
				switch( action ) {
					// The PAUSE action in the pause menu is reported as the RESUME button.
					case IF_ACTION.PAUSE:
						CountedEvent( "Pause", new Dictionary<string, string>(){
							{ "button", "RESUME" },
							{ "lvl", number.ToString() }
						}, false );
						break;
					case IF_ACTION.RESTART:
						// Values 100 and 101 both log the same RESTART event.
						if( value == 100 ) {
							CountedEvent( "Pause", new Dictionary<string, string>() {
								{ "button", "RESTART" },
								{ "lvl", number.ToString() }
							}, false );
						} else if( value == 101 ) {
							CountedEvent( "Pause", new Dictionary<string, string>() {
								{ "button", "RESTART" },
								{ "lvl", number.ToString() }
							}, false );
						}
						break;
					case IF_ACTION.SHOP:
						CountedEvent( "Pause", new Dictionary<string, string>() {
							{ "button", "SHOP" },
							{ "lvl", number.ToString() }
						}, false );
						break;
					case IF_ACTION.SOUND:
						CountedEvent( "Pause", new Dictionary<string, string>() {
							{ "button", "SOUND" },
							{ "lvl", number.ToString() }
						}, false );
						break;
				}
				break;
			case IF_MENU_ID.MAIN_MENU:
				switch( action ) {
					case IF_ACTION.SOUND:
						CountedEvent( "Go_from_MainMenu", new Dictionary<string, string>() {
							{ "button", "SOUND" }
						}, false );
						break;
					case IF_ACTION.RESTART:
						// In the main menu, the RESTART action with value 3, 1 or 0 stands for the
						// ABOUT, ACHIEVEMENTS and PLAY buttons; only ACHIEVEMENTS adds lvl.
						if( value == 3 ) {
							CountedEvent( "Go_from_MainMenu", new Dictionary<string, string>() {
								{ "button", "ABOUT" }
							}, false );
						} else if( value == 1 ) {
							CountedEvent( "Go_from_MainMenu", new Dictionary<string, string>() {
								{ "button", "ACHIEVEMENTS" }
							}, true );
						} else if( value == 0 ) {
							CountedEvent( "Go_from_MainMenu", new Dictionary<string, string>() {
								{ "button", "PLAY" }
							}, false );
						}
						break;
					case IF_ACTION.SCORES:
						if( value == 2 ) {
							CountedEvent( "Go_from_MainMenu", new Dictionary<string, string>() {
								{ "button", "FACEBOOK" }
							}, false );
						}
						break;
					case IF_ACTION.SHOP:
						if( value == 0 ) {
							CountedEvent( "Go_from_MainMenu", new Dictionary<string, string>() {
								{ "button", "SHOP" }
							}, false );
						}
						break;
				}
				break;
			case IF_MENU_ID.LOCATION_SELECT:
				switch( action ) {
					case IF_ACTION.SCORES:
						if( value == 0 ) {
							// With null parameters, CountedEvent creates the dictionary itself.
							CountedEvent( "FB_connect", null, true );
						}
						break;
				}
				break;
			default:
				// Any other menu id, NONE included, lands here; Share events take the default
				// needMaxLevel of true.
				switch( action ) {
					case IF_ACTION.FACEBOOK:
						CountedEvent( "Share", new Dictionary<string, string>() {
							{ "way", "FACEBOOK" }
						} );
						break;
					case IF_ACTION.TWITTER:
						CountedEvent( "Share", new Dictionary<string, string>() {
							{ "way", "TWITTER" }
						} );
						break;
				}
				break;
		}
	}
	
	public static void ToggleSound( int value ) {
		CountedEvent( "Settings_changed_sound", new Dictionary<string, string>() {
			{ "value", ( value == 1 ) ? "ON" : "OFF" }
		} );
	}

	public static void GoToShop( string way ) {
		CountedEvent( "Go_Shop", new Dictionary<string, string>() {
			{ "way", way }
		}, false );
	}


	/// <summary>
	/// These hold the last menu and popup passed to OpenMenu; OnApplicationPause and
	/// OnApplicationQuit report them.
	/// </summary>
	public static IF_MENU_ID _activeID = IF_MENU_ID.NONE, _activePopupID = IF_MENU_ID.NONE;
	public static void OpenMenu( IF_MENU_ID activeID, IF_MENU_ID activePopupID, IF_MENU_ID wasActiveID, IF_MENU_ID wasActivePopupID ) {
		// A repeated call with no change neither updates the fields nor logs.
		if( wasActiveID == activeID && wasActivePopupID == activePopupID ) {
			return;
		}
		_activeID = activeID;
		_activePopupID = activePopupID;
		// QUIT is logged only for a move from the main menu to a quit screen or quit popup.
		if( wasActiveID == IF_MENU_ID.MAIN_MENU ) {
			if( activeID == IF_MENU_ID.QUIT || activePopupID == IF_MENU_ID.QUIT ) {
				CountedEvent( "Go_from_MainMenu", new Dictionary<string, string>() {
					{ "button", "QUIT" }
				}, false );
			}
		}
	}
	
	public void OnApplicationPause( bool pause ) {
		// Only going into pause logs; resuming is ignored.
		if( pause ) {
			CountedEvent( "Go_Out", new Dictionary<string, string>() {
				{ "way", _activeID.ToString() },
				{ "popup", _activePopupID.ToString() },
				{ "reason", "hide" }
			}, false );
		}
	}
	public void OnApplicationQuit() {
			CountedEvent( "Go_Out", new Dictionary<string, string>() {
				{ "way", _activeID.ToString() },
				{ "popup", _activePopupID.ToString() },
				{ "reason", "quit" }
			}, false );
	}
}

/// <summary>
/// Rows store values by column name; GetWinLoseCount relies on Columns[0] to read a single-column
/// result.
/// </summary>
public class DataTable {
	public DataTable() {
		Columns = new List<string>();
		Rows = new List<DataRow>();
	}
	public List<string> Columns { get; set; }
	public List<DataRow> Rows { get; set; }

	public void AddRow(object[] values) {
		// Values map to Columns by position, so a count mismatch throws before any row is added.
		if (values.Length != Columns.Count) {
			throw new IndexOutOfRangeException("The number of values in the row must match the number of column");
		}

		DataRow dr = new DataRow();
		for (int i = 0; i < values.Length; i++) {
			dr[Columns[i]] = values[i];
		}
		Rows.Add(dr);
	}

	public DataRow this[int row] {
		get {
			return Rows[row];
		}
	}
}

/// <summary>
/// Read through this indexer, a missing column yields null instead of the KeyNotFoundException the
/// Dictionary indexer throws; GetMaxLevel relies on that.
/// </summary>
public class DataRow : Dictionary<string, object> {
	public DataRow()
		: base() {

	}
	public object this[string column] {
		get {
			if (ContainsKey(column)) {
				return base[column];
			} else {
				return null;
			}
		}
		set {
			// Setting adds the column if it is absent and overwrites it otherwise.
			if (ContainsKey(column)) {
				base[column] = value;
			} else {
				Add(column, value);
			}
		}
	}
}
