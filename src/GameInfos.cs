using UnityEngine;

/// <summary>
/// State shared by the screens, the texts in three languages (languageID 0 Slovak, 1 English, 2
/// Czech), and the how-to-play and shop overlays that the screens draw through VirtualOnGUI.
/// </summary>
public static class GameInfos {

	public static int LevelID = 1;
	/// <summary>1 level, 2 unlimited, 3 endless, 4 timed.</summary>
	public static int GameType;
	public static int TotalGames;
	public static int languageID;
	public static int EndType;
	public static int LastScore;
	public static int MaxTimed;
	public static int MaxEndless;
	public static int CoinCollected;
	public static int RedirectTo;
	public static int MaxScore;
	public static int CoinBonusCount;

	public static bool LevelsVisible;
	public static bool HowToPlayVisible;
	public static bool ShopVisible;
	public static bool StartAdAlready;
	public static bool HDEnabled = true;
	public static bool FirstLoad = true;
	public static bool settingsexpanded;
	public static bool AlreadyAuth;
	public static bool GamePaused;
	public static bool CoinBonusRunning;
	public static bool CoinBonus;
	public static bool RunCoinBonus;

	public static string LanguageString;

	/// <summary>
	/// 30 strings a language. 0 to 7 are the footer captions, 8 to 13 the end screen, 14 to 21
	/// this overlay (how-to-play title and rules, shop title, free coins, close), 22 to 29 the
	/// game screen.
	/// </summary>
	public static string[][] Languages = new string[][]{
		new string[]{
			"AKO", "LEVELY", "AKO", "HRAŤ", "ĎALŠIE", "HRY", "POZVI", "PRIATEĽOV",
			"PREHRAL SI ! :(", "LEVEL SPLNENÝ!", "LEVEL NESPLNENÝ!", "Skóre", "Máš", "mincí",
			"AKO HRAŤ",
			"Potiahni cez tri alebo viac rovnakých zvierat.",
			"Ťahaj doľava, doprava, hore alebo dole,",
			"alebo šikmo, ak je šikmý už druhý krok.",
			"Kladivo vezme jeden druh zvierat, píla riadok.",
			"OBCHOD", "MINCE ZADARMO", "ZAVRIEŤ",
			"Level", "MENU", "PAUZA", "OBCHOD", "ODSTRÁŇ", "RIADOK", "ZVIERATÁ", "HRAJ"
		},
		new string[]{
			"HOW TO", "LEVELS", "HOW TO", "PLAY", "MORE", "GAMES", "INVITE", "FRIENDS",
			"GAME OVER ! :(", "LEVEL COMPLETED!", "LEVEL FAILED!", "Score", "You have", "coins",
			"HOW TO PLAY",
			"Drag across three or more of the same animal.",
			"Go left, right, up or down,",
			"or diagonally, if the second step is diagonal.",
			"The hammer takes one animal, the saw a row.",
			"SHOP", "FREE COINS", "CLOSE",
			"Level", "MENU", "PAUSE", "SHOP", "REMOVE", "LINE", "ANIMALS", "PLAY"
		},
		new string[]{
			"JAK", "LEVELY", "JAK", "HRÁT", "DALŠÍ", "HRY", "POZVI", "PŘÁTELE",
			"PROHRÁL JSI ! :(", "LEVEL SPLNĚN!", "LEVEL NESPLNĚN!", "Skóre", "Máš", "mincí",
			"JAK HRÁT",
			"Táhni přes tři nebo více stejných zvířat.",
			"Táhni doleva, doprava, nahoru nebo dolů,",
			"nebo šikmo, pokud je šikmý už druhý krok.",
			"Kladivo vezme jeden druh zvířat, pila řádek.",
			"OBCHOD", "MINCE ZDARMA", "ZAVŘÍT",
			"Level", "MENU", "PAUZA", "OBCHOD", "ODSTRAŇ", "ŘÁDEK", "ZVÍŘATA", "HRAJ"
		}
	};

	const string EndlessLeaderboard = "endless";
	const string TimedLeaderboard = "timed";
	const int PackSize = 5;
	const int HammerPackPrice = 300;
	const int SawPackPrice = 200;
	const int CoinBonusLimit = 3;

	static bool functionsloaded = false;
	static Texture2D WindowTexture;
	static GUIStyle TitleStyle = new GUIStyle();
	static GUIStyle TextStyle = new GUIStyle();
	static GUIStyle CloseStyle = new GUIStyle();
	static GUIStyle HammerStyle = new GUIStyle();
	static GUIStyle SawStyle = new GUIStyle();
	static GUIStyle FreeCoinsStyle = new GUIStyle();

	/// <summary>
	/// Loads the overlay's font, textures and styles once, and fits the fonts to the window.
	/// </summary>
	public static void LoadFunctions(){
		if(functionsloaded){
			return;
		}
		functionsloaded = true;
		Font font = (Font)Resources.Load("Fonts/LuckiestGuy");
		WindowTexture = (Texture2D)Resources.Load("GameScreen/window");
		HammerStyle.normal.background = (Texture2D)Resources.Load("GameScreen/hammerHD");
		SawStyle.normal.background = (Texture2D)Resources.Load("GameScreen/handsawHD");
		FreeCoinsStyle.normal.background = (Texture2D)Resources.Load("GameScreen/coinsHD");
		TitleStyle.font = font;
		TitleStyle.normal.textColor = Color.white;
		TextStyle.font = font;
		TextStyle.normal.textColor = Color.black;
		CloseStyle.font = font;
		CloseStyle.normal.textColor = Color.white;

		Rect window = WindowRect();
		string longest = string.Empty;
		for(int i=15;i<=18;i++){
			if(Languages[languageID][i].Length>longest.Length){
				longest = Languages[languageID][i];
			}
		}
		FitFont(TitleStyle, Languages[languageID][14], window.width/1.5f, window.height/10);
		FitFont(TextStyle, longest, window.width-Screen.width/25, window.height/10);
		FitFont(CloseStyle, Languages[languageID][21], window.width/2, window.height/10);
	}

	static void FitFont(GUIStyle style, string text, float width, float height){
		style.fontSize = 50;
		for(int i=0;i<=50;i++){
			Vector2 measuring = style.CalcSize(new GUIContent(text));
			if(measuring.x>width || measuring.y>height){
				style.fontSize--;
			}
			else{
				break;
			}
		}
	}

	static Rect WindowRect(){
		float padding = Screen.width/50;
		return new Rect(padding*2, Screen.height/6, Screen.width-padding*4, Screen.height/2);
	}

	/// <summary>
	/// The how-to-play rules while HowToPlayVisible, else the shop while ShopVisible. Both sit in
	/// the middle of the screen, clear of the screens' own bottom buttons.
	/// </summary>
	public static void VirtualOnGUI(){
		Rect window = WindowRect();
		float line = window.height/10;
		float padding = Screen.width/50;
		string[] texts = Languages[languageID];
		GUI.DrawTexture(window, WindowTexture);
		GUI.Label(new Rect(window.x+padding, window.y+line/2, window.width-padding*2, line), texts[HowToPlayVisible ? 14 : 19], TitleStyle);

		if(HowToPlayVisible){
			for(int i=15;i<=18;i++){
				GUI.Label(new Rect(window.x+padding, window.y+line*(i-13), window.width-padding*2, line), texts[i], TextStyle);
			}
		}
		else if(ShopVisible){
			int coins = PlayerPrefs.GetInt("coins",1000);
			GUI.Label(new Rect(window.x+padding, window.y+line*2, window.width-padding*2, line), texts[12]+": "+coins+" "+texts[13], TextStyle);

			float buttonsize = line*1.5f;
			float textx = window.x+padding*2+buttonsize;
			if(GUI.Button(new Rect(window.x+padding, window.y+line*3, buttonsize, buttonsize), string.Empty, HammerStyle)){
				BuyPack("removeanimalscount", 5, HammerPackPrice);
			}
			GUI.Label(new Rect(textx, window.y+line*3.25f, window.x+window.width-padding-textx, line), PackSize+" x "+texts[26]+" "+texts[28]+": "+HammerPackPrice+" "+texts[13], TextStyle);

			if(GUI.Button(new Rect(window.x+padding, window.y+line*4.75f, buttonsize, buttonsize), string.Empty, SawStyle)){
				BuyPack("removelinescount", 10, SawPackPrice);
			}
			GUI.Label(new Rect(textx, window.y+line*5, window.x+window.width-padding-textx, line), PackSize+" x "+texts[26]+" "+texts[27]+": "+SawPackPrice+" "+texts[13], TextStyle);

			// The reward itself comes from GameScreenScript's ad callback.
			if(!CoinBonusRunning && CoinBonusCount<CoinBonusLimit){
				if(GUI.Button(new Rect(window.x+padding, window.y+line*6.5f, buttonsize, buttonsize), string.Empty, FreeCoinsStyle)){
					CoinBonusRunning = true;
					CoinBonusCount++;
					RunCoinBonus = true;
				}
				GUI.Label(new Rect(textx, window.y+line*6.75f, window.x+window.width-padding-textx, line), texts[20]+": +100 "+texts[13], TextStyle);
			}
		}

		if(GUI.Button(new Rect(window.x+window.width/4, window.y+line*8.5f, window.width/2, line), texts[21], CloseStyle)){
			HowToPlayVisible = false;
			ShopVisible = false;
		}
	}

	/// <summary>
	/// Too few coins buys nothing.
	/// </summary>
	static void BuyPack(string countkey, int defaultcount, int price){
		int coins = PlayerPrefs.GetInt("coins",1000);
		if(coins>=price){
			PlayerPrefs.SetInt("coins",coins-price);
			PlayerPrefs.SetInt(countkey,PlayerPrefs.GetInt(countkey,defaultcount)+PackSize);
			CoinCollected = coins-price;
		}
	}

	/// <summary>
	/// Keeps the best timed and endless scores and the games played under the keys that
	/// MainScreenScript loads, and reports the scores when signed in.
	/// </summary>
	public static void SaveMiniStats(){
		PlayerPrefs.SetInt("maxtimed",MaxTimed);
		PlayerPrefs.SetInt("maxendless",MaxEndless);
		PlayerPrefs.SetInt("games",TotalGames);
		if(AlreadyAuth){
			Social.ReportScore(MaxEndless, EndlessLeaderboard, success => {});
			Social.ReportScore(MaxTimed, TimedLeaderboard, success => {});
		}
	}

	/// <summary>
	/// Signs in; on success the stats are reported. userasked is true for the menu's leaderboard
	/// button and false for the quiet sign-in at game start; neither shows the leaderboard.
	/// </summary>
	public static void GooglePlayAuth(bool userasked){
		Social.localUser.Authenticate(success => {
			if(success){
				AlreadyAuth = true;
				SaveMiniStats();
			}
		});
	}
}
