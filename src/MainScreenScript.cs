/*
 * Draws and runs the game's main menu with Unity's immediate-mode GUI: a swinging sky background,
 * a bobbing logo, settings, sound and HD toggles, four game-mode buttons, a 4x4 level picker and a
 * footer bar. Awake reads saved preferences, picks the language and HD/SD asset suffix, and loads
 * every texture and style; Update reads mouse and Escape input, runs one-time font-size fitting
 * and quits after Escape; OnGUI draws whichever view GameInfos.LevelsVisible and
 * GameInfos.HowToPlayVisible select. Scene changes go through StartGame or showleveldrawer, which
 * fade the main camera's Fading component and then change state after half a second.
 */
using UnityEngine;
using System.Collections;

using System;

/// <summary>
/// Also receives ad callbacks through the wrapper's listener interface, registered by Awake's
/// loadAd call.
/// </summary>
public class MainScreenScript : MonoBehaviour, StartApp.StartAppWrapper.AdEventListener{
	
	/// <summary>
	/// Footer label box width, derived from screen width in Update; static, so it keeps its value
	/// across scene reloads.
	/// </summary>
	static float statssize = 0;
	
	private AudioClip backgroundmusic;
	private AudioClip mainclick;
	
	private Texture2D BlackTexture;
	
	/// <summary>
	/// Shows the loaded ad at most once per run, because the GameInfos flag stays set after the
	/// first show.
	/// </summary>
	public void onReceiveAd() {
		if(!GameInfos.StartAdAlready){
			StartApp.StartAppWrapper.showAd();
			GameInfos.StartAdAlready=true;
		}
	}

	/// <summary>
	/// A failed ad load is ignored and the menu works without it.
	/// </summary>
	public void onFailedToReceiveAd() {
		
	}
	
	public GUIStyle TOPStyle= new GUIStyle();
	public GUIStyle TOPStyle2= new GUIStyle();
	
	/// <summary>
	/// Thirty slots; Awake fills indices 0 to 22, which OnGUI and the styles then use by index.
	/// </summary>
	Texture2D[] MainSceneTextures = new Texture2D[30];
	
	GUIStyle SettingsStyle= new GUIStyle();
	GUIStyle SoundStyle= new GUIStyle();
	GUIStyle SoundStyle2= new GUIStyle();
	GUIStyle HD0Style = new GUIStyle();
	GUIStyle HD1Style = new GUIStyle();
	GUIStyle PlayStyle = new GUIStyle();
	GUIStyle EndlessStyle= new GUIStyle();
	GUIStyle UnlimitedStyle= new GUIStyle();
	GUIStyle TimedStyle= new GUIStyle();
	GUIStyle LeaderStyle= new GUIStyle();
	GUIStyle MoreGamesStyle= new GUIStyle();
	GUIStyle HowToPlayStyle= new GUIStyle();
	GUIStyle FBInviteStyle= new GUIStyle();
	
	/// <summary>
	/// Path suffix added to the logo and rotating-background resource names; Awake sets it to "SD"
	/// when HD is off, otherwise it stays empty.
	/// </summary>
	string prirazka = string.Empty;	
	GUIStyle MiniStatsStyle= new GUIStyle();
	GUIStyle MiniStatsStyle2= new GUIStyle();
	GUIStyle MiniStatsStyle3= new GUIStyle();
	GUIStyle MiniStatsStyle4= new GUIStyle();
	GUIStyle MiniStatsStyle5= new GUIStyle();
	GUIStyle MiniStatsStyle6= new GUIStyle();
	GUIStyle MiniStatsStyle7= new GUIStyle();
	GUIStyle LevelFontStyle= new GUIStyle();
	
	/// <summary>
	/// Re-armed by Update whenever the mouse is up, so the Play-area press check in OnGUI fires
	/// once per press.
	/// </summary>
	bool playclick1 = true;
	
	GUIStyle UnlimitedStyleText= new GUIStyle();
	GUIStyle UnlimitedStyleText2= new GUIStyle();
	
	//BUTTONY
	GUIStyle label = new GUIStyle();
	
	Font MiniStatsFont;
	
	/// <summary>
	/// Screen.width/50 with integer division before the float conversion; for example a width of
	/// 720 gives 14, not 14.4.
	/// </summary>
	static float woodpadding;
	static float statssize2;
	float unlimitedstyletextheight;
	float unlimitedY;
	float endlessY;
	float timemodeY;
	float leaderY;
	/// <summary>
	/// Gates all drawing in OnGUI and DrawLevel; cleared by the Escape quit path so nothing is
	/// drawn while the app closes.
	/// </summary>
	bool guiloaded = false;
	float howtoplayY;
	Vector2 measuring = new Vector2(0f,0f);
	/// <summary>
	/// Copied from Input.GetMouseButton(0) in Update so OnGUI can shift held mode buttons down.
	/// </summary>
	bool mousedown=false;
	
	
	/// <summary>
	/// Index 0 normal level button, 1 locked level, 2 pressed level; assigned to the two button
	/// styles in Awake.
	/// </summary>
	Texture[] Buttontextures = new Texture[3];
	
	/// <summary>
	/// Only y is used, as the logo's top edge; it starts at 25 pixels and bobs around that.
	/// </summary>
	Vector2 logoYpos = new Vector2(0f,25f);
	
	Vector3 TOPLeftPos;
	
	int selectedlevelid = 1;
	
	GUIStyle levelbuttonstyle;
	
	GUIStyle NormalButtonStyle = new GUIStyle();
	GUIStyle DisabledButtonStyle = new GUIStyle();
	
	Texture LifeTexture0;
	Texture LifeTexture1;
	public bool IgnoreVerticalSpacing = false;
	public bool IgnoreHorizontalSpacing = false;
	
	float screenwidth;
	float screenheight;
	float usingsize;
	
	float buttonsize;
	float lifesize;
	float fontsize;
	
	float horizontalspacing;
	float verticalspacing;
	
	bool allowclosing = true;
	
	/// <summary>
	/// Footer bar height; recomputed in Awake once Screen reports its real size.
	/// </summary>
	float woodsize2 = Screen.height/10;
	float closesize;
	
	float measuredtop;
	float measuredtopy;
	
	/// <summary>
	/// Lets the level-number font be fitted only on the first frame that shows the level grid.
	/// </summary>
	bool levelfontmeasured=false;
	
	bool alreadyclosed = false;
	
	/// <summary>
	/// Counts Update calls after Escape requests a quit; the app quits on the third.
	/// </summary>
	int closecount;
	bool closing = false;
	
	/// <summary>
	/// Time the level drawer was last closed with Escape; a second Escape within 500 ms of it does
	/// not start quitting.
	/// </summary>
	DateTime lastlevels = DateTime.Now;
	DateTime lastupdatetime = DateTime.Now;
	
	float unlimitedblack;
	float unlimitedblackY;
	
	float woodsizeheight;
	float button2size;
	float button2height;
	
	/// <summary>
	/// One-time flag for the font fitting in Update.
	/// </summary>
	bool measurestats = true;
	
	bool soundenabled = true;
	
	/// <summary>
	/// 1 while the logo moves down toward logomax, 2 while it moves up toward logomin.
	/// </summary>
	int logostep=1;
	
	float logomin;
	float logomax;
	
	/// <summary>
	/// Sky tilt in degrees, swinging between -20 and 20; skysmer is 1 while it grows and 2 while it
	/// shrinks.
	/// </summary>
	float skyrotating=-20f;
	int skysmer = 1;
	
	/// <summary>
	/// Reused hit rectangle for the press checks in OnGUI, rebuilt before each check from the same
	/// numbers as the button it matches.
	/// </summary>
	Rect layerSelectPos = new Rect(0f,0f,0f,0f);
	Event curEvent;
	
	float actuallevelx;
	float actuallevely;
	
	/// <summary>
	/// Click sound goes through the main camera's AudioSource, so muting sets that source's volume
	/// to zero and silences this too.
	/// </summary>
	private void clickplay(){
		Camera.main.GetComponent<AudioSource>().PlayOneShot(mainclick, 1);
	}

	/// <summary>
	/// Draws one level button at (x, y) with its three life icons and centred number. lifes is the
	/// saved PlayerPrefs value: -1 draws the locked style, and any other value draws the normal
	/// style plus icons.
	/// </summary>
	void DrawLevel(float x,float y,int levelid,int lifes){
		if(guiloaded){
			
			if(lifes==-1){
				levelbuttonstyle = DisabledButtonStyle;
			}
			else{
				levelbuttonstyle = NormalButtonStyle;
			}
			
			if(GUI.Button(new Rect(x,y,buttonsize,buttonsize),string.Empty,levelbuttonstyle)){
				// Unlock state is read again from PlayerPrefs on click rather than from lifes,
				// with -1 meaning locked.
				int lockstatus =PlayerPrefs.GetInt("Level"+levelid, -1);
				// Levels 1 to 3 always open, whatever is saved.
				if(levelid<=3){
					lockstatus=0;
				}
				if(lockstatus!=-1){
					clickplay();
					StartCoroutine(StartGame(levelid,1));
				}
			}
			
			// x of the middle icon; the other two sit 1.1 icon widths to each side, all at 1/1.4
			// of the button height.
			float lifesx = x+buttonsize/2 - lifesize/2;
			
			// Filled icons equal lifes up to three; for example lifes 2 gives filled, filled,
			// empty, and 0 gives three empty icons.
			if(lifes!=-1){
				if(lifes>=1){
					GUI.DrawTexture(new Rect(lifesx-lifesize*1.1f,y+buttonsize/1.4f,lifesize,lifesize),LifeTexture1);
				}
				else{
					GUI.DrawTexture(new Rect(lifesx-lifesize*1.1f,y+buttonsize/1.4f,lifesize,lifesize),LifeTexture0);
				}
				if(lifes>=2){
					GUI.DrawTexture(new Rect(lifesx,y+buttonsize/1.4f,lifesize,lifesize),LifeTexture1);
				}
				else{
					GUI.DrawTexture(new Rect(lifesx,y+buttonsize/1.4f,lifesize,lifesize),LifeTexture0);
				}
				if(lifes>=3){
					GUI.DrawTexture(new Rect(lifesx+lifesize*1.1f,y+buttonsize/1.4f,lifesize,lifesize),LifeTexture1);
				}
				else{
					GUI.DrawTexture(new Rect(lifesx+lifesize*1.1f,y+buttonsize/1.4f,lifesize,lifesize),LifeTexture0);
				}
			}
			
			// Measures this number's size so the label can be centred, then shifted down by half a
			// woodpadding.
			MeasureLevel(levelid);
			GUI.Label(new Rect(x+buttonsize/2-actuallevelx/2,y+buttonsize/2-actuallevely/2+woodpadding/2,buttonsize,buttonsize),levelid.ToString(),LevelFontStyle);
			
		}
	}
	
	/// <summary>
	/// Fades out, waits half a second, then loads the scene with build index id.
	/// </summary>
	IEnumerator PlayScene(int id){
		Camera.main.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(id);
	}
	/// <summary>
	/// Stores the target in GameInfos.RedirectTo and always loads build index 3; that scene is
	/// expected to read RedirectTo and move on.
	/// </summary>
	void LoadANewLevel(int newlevelid){
		GameInfos.RedirectTo=newlevelid;
		Application.LoadLevel(3);
	}
	
	/// <summary>
	/// newtype is the game type: 1 for a chosen level, 2 from the Unlimited button, 3 from Endless
	/// and 4 from Timed. Only type 1 stores levelid, so the other modes keep the previous LevelID.
	/// </summary>
	IEnumerator StartGame(int levelid,int newtype){
		if(newtype==1){
			GameInfos.LevelID = levelid;
		}
		GameInfos.GameType = newtype;
		Camera.main.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds(0.5f);
		// Passes 2, so after the fade the scene at build index 3 loads with RedirectTo set to 2.
		LoadANewLevel(2);
	}
	
	void Update(){	
		
		// Waits two more Update calls after Escape before quitting, with guiloaded already false
		// so the menu is no longer drawn.
		if(closing){
			closecount++;
			if(closecount==3){
				Application.Quit();
			}
		}
		
		lastupdatetime = System.DateTime.Now;
		if(System.DateTime.Now.Subtract(lastupdatetime).TotalMilliseconds>=500){
			lastupdatetime = System.DateTime.Now;
			GameInfos.HowToPlayVisible = true;
		}
		
		// Escape first closes the level drawer when it is open; otherwise, once 500 ms have passed
		// since the drawer last closed, it starts the quit countdown.
		if(Input.GetKeyUp(KeyCode.Escape)){
			if(GameInfos.LevelsVisible&&!GameInfos.HowToPlayVisible){
				lastlevels = System.DateTime.Now;
				StartCoroutine(showleveldrawer(false));
			}
			else if(System.DateTime.Now.Subtract(lastlevels).TotalMilliseconds>=500){
				if(!alreadyclosed){
					closing=true;
					guiloaded=false;
					closecount=0;
				}
			}
		}
		
		if(Input.GetMouseButton(0)){
			mousedown=true;
		}
		else{
			playclick1=true;
			mousedown=false;
		}
		
		// Font fitting runs once, here rather than in Awake, and its results are shared with OnGUI
		// through fields.
		if(measurestats){
			measurestats=false;
			
			// Example with a 1080-wide screen: woodpadding 21, statssize (1080-42)/3.5 about
			// 296.6, statssize2 about 164.8.
			woodpadding = Screen.width/50;
			statssize = ((Screen.width- woodpadding*2) /3.5f);
			statssize2 = statssize/1.8f;

			MiniStatsStyle7.fontSize=50;
			// Starts at size 50 and lowers it by one until the first language string fits in
			// statssize/1.9 by statssize2/2; the loop gives up after 51 tries.
			for(int i=0;i<=50;i++){
				measuring =MiniStatsStyle7.CalcSize(new GUIContent(GameInfos.Languages[GameInfos.languageID][0]));
				if(measuring.x>(statssize/1.9f) || measuring.y>(statssize2/2)){
					MiniStatsStyle7.fontSize--;
				}
				else{
					howtoplayY = measuring.y;
					break;
				}
			}
			UnlimitedStyleText.fontSize=50;
			for(int i=0;i<=50;i++){
				// Fits the word UNLIMITED within two thirds of button2size, and keeps the second
				// style one size smaller.
				measuring =UnlimitedStyleText.CalcSize(new GUIContent("UNLIMITED"));
				if(measuring.x>(button2size/1.5f)){
					UnlimitedStyleText.fontSize--;
				}
				else{
					unlimitedblack = measuring.x;
					unlimitedblackY = measuring.y;
					UnlimitedStyleText2.fontSize=UnlimitedStyleText.fontSize-1;
					break;
				}
			}
			Debug.Log("Measuring stats 3 complete");
			TOPStyle.fontSize=50;
			TOPStyle2.fontSize=50;
			// Fits the level-screen title within half the footer height and two thirds of the
			// screen width; measuredtop and measuredtopy are later used to centre it on the
			// banner.
			for(int i=0;i<=50;i++){
				measuring = TOPStyle.CalcSize(new GUIContent(GameInfos.Languages[GameInfos.languageID][1]));
				if(measuring.y>(woodsize2/2) || measuring.x>(Screen.width/1.5f)){
					TOPStyle.fontSize--;
				}
				else{
					TOPStyle2.fontSize=TOPStyle.fontSize;
					measuredtop = measuring.x;
					measuredtopy = measuring.y;
					break;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Reads a six-digit RRGGBB hex string into an opaque color, two digits per channel; for
	/// example "FF8000" gives 255, 128, 0. Shorter strings throw from Substring.
	/// </summary>
	Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r,g,b,255);
    }
	
	/// <summary>
	/// Fades out, flips LevelsVisible after half a second and fades back in, so the view switches
	/// while the screen is covered.
	/// </summary>
	IEnumerator showleveldrawer(bool show){
		if(show){
			Camera.main.GetComponent<Fading> ().BeginFade (1);
			yield return new WaitForSeconds(0.5f);
			GameInfos.LevelsVisible=true;
			Camera.main.GetComponent<Fading> ().BeginFade (-1);
		}
		else{
			Camera.main.GetComponent<Fading> ().BeginFade (1);
			yield return new WaitForSeconds(0.5f);
			GameInfos.LevelsVisible = false;
			Camera.main.GetComponent<Fading> ().BeginFade (-1);
		}
		yield return null;
	}
	
	
	
	/// <summary>
	/// Writes the starting save: 5 and 10 of the two helpers, 1000 coins, levels 1 to 3 unlocked
	/// with 0 lives and 4 to 16 locked with -1, the same defaults OnGUI uses for missing keys.
	/// </summary>
	void Resetgame(){
		PlayerPrefs.SetInt("removeanimalscount",5);
		PlayerPrefs.SetInt("removelinescount",10);
		PlayerPrefs.SetInt("coins",1000);
		for(int i=1;i<=16;i++){
			if(i<=3){
				PlayerPrefs.SetInt("Level"+i,0);
			}
			else{
				PlayerPrefs.SetInt("Level"+i,-1);
			}
		}
	}
	
	void Awake(){
		
		// Requests an ad only until one has been shown this run; onReceiveAd is the callback.
		if(!GameInfos.StartAdAlready){
			StartApp.StartAppWrapper.loadAd(this);
		}
		
		GameInfos.MaxTimed = PlayerPrefs.GetInt("maxtimed",0);
		GameInfos.MaxEndless = PlayerPrefs.GetInt("maxendless",0);
		// Same 1000-coin default that Resetgame writes.
		GameInfos.CoinCollected = PlayerPrefs.GetInt("coins",1000);
		GameInfos.TotalGames = PlayerPrefs.GetInt("games",0);
		
		// languageID indexes GameInfos.Languages and LanguageString names the Translated resource
		// folder; any system language other than Slovak or Czech falls back to English, index 1.
		string currentlang = Application.systemLanguage.ToString();
		GameInfos.languageID = 1;
		GameInfos.LanguageString = "EN";
		if(currentlang == "Slovak"){
			GameInfos.languageID=0;
			GameInfos.LanguageString="SK";
		}
		else if(currentlang == "English"){
			GameInfos.languageID=1;
			GameInfos.LanguageString="EN";
		}
		else if(currentlang == "Czech"){
			GameInfos.languageID=2;
			GameInfos.LanguageString="CZ"; 
		}
		
		
		// HD defaults to on when no preference is saved; turning it off adds the SD suffix to the
		// logo and background paths.
		if(PlayerPrefs.GetInt("HD",1)==1){
			GameInfos.HDEnabled = true;
		}
		else{
			GameInfos.HDEnabled = false;
		}
		
		if(!GameInfos.HDEnabled){
			prirazka="SD";
		}
		
		// Sound defaults to on; the saved choice sets the camera AudioSource's volume, which every
		// sound in this script uses.
		if(PlayerPrefs.GetInt("Sound",1)==1){
			soundenabled=true;
			Camera.main.GetComponent<AudioSource>().volume=1;
		}
		else{
			Camera.main.GetComponent<AudioSource>().volume=0;
			soundenabled=false;
		}
		
		backgroundmusic = (AudioClip)Resources.Load("Sounds/BGMusic");
		mainclick = (AudioClip)Resources.Load("Sounds/Effects/mainclick");
		
		Camera.main.GetComponent<AudioSource>().PlayOneShot(backgroundmusic, 1);

		
		GameInfos.LoadFunctions();
		
		Buttontextures[0]=(Texture)Resources.Load("Other/level");
		Buttontextures[1]=(Texture)Resources.Load("Other/leveldisabled");
		Buttontextures[2]=(Texture)Resources.Load("Other/levelselected");
		
		LifeTexture0 = (Texture)Resources.Load("Other/rate0");
		LifeTexture1 = (Texture)Resources.Load("Other/rate1");

		// Set again after the styles are built, at the end of Awake.
		guiloaded=true;

		// Locked buttons keep the same texture when pressed, so they show no press feedback.
		DisabledButtonStyle.active.background=(Texture2D)Buttontextures[1];
		DisabledButtonStyle.normal.background=(Texture2D)Buttontextures[1];
		NormalButtonStyle.active.background=(Texture2D)Buttontextures[2];
		NormalButtonStyle.normal.background=(Texture2D)Buttontextures[0]; //tu default
		
		MiniStatsFont = (Font)Resources.Load("Fonts/LuckiestGuy");
		MiniStatsStyle.font=MiniStatsFont;
		MiniStatsStyle.fontSize =16;
		
		MiniStatsStyle2.font=MiniStatsFont;
		MiniStatsStyle2.fontSize =16;
		
		MiniStatsStyle3.font=MiniStatsFont;
		MiniStatsStyle3.fontSize =16;
		
		MiniStatsStyle4.font=MiniStatsFont;
		MiniStatsStyle4.fontSize =16;
		
		MiniStatsStyle7.font=MiniStatsFont;
		MiniStatsStyle7.fontSize =16;
		MiniStatsStyle7.normal.textColor=Color.white;
		
		UnlimitedStyleText.font=MiniStatsFont;
		UnlimitedStyleText.fontSize =16;
		UnlimitedStyleText.normal.textColor=Color.black;
		
		UnlimitedStyleText2.font=MiniStatsFont;
		UnlimitedStyleText2.fontSize =16;
		UnlimitedStyleText2.normal.textColor=Color.white;
		
		MiniStatsStyle5.font=MiniStatsFont;
		MiniStatsStyle5.fontSize =16;
		
		MiniStatsStyle6.font=MiniStatsFont;
		MiniStatsStyle6.fontSize =16;
		MiniStatsStyle6.normal.textColor=Color.white;
		
		LevelFontStyle.font=MiniStatsFont;
		LevelFontStyle.fontSize =16;
		LevelFontStyle.normal.textColor=Color.white;
		
		TOPStyle.font=MiniStatsFont;
		TOPStyle.normal.textColor = Color.white;
		
		TOPStyle2.font=MiniStatsFont;
		// Title shadow color, drawn under TOPStyle's white text on the level screen.
		TOPStyle2.normal.textColor = HexToColor("4F4539");
		
		label.normal.textColor = Color.red;
		
		BlackTexture = (Texture2D)Resources.Load("MainScreen/BlackTexture");
		
		MainSceneTextures[0] = (Texture2D)Resources.Load("MainScreen/ark");
		// Localized button textures load from Translated/<LanguageString>/, so each language needs
		// its own copies.
		MainSceneTextures[1] = (Texture2D)Resources.Load("Translated/"+GameInfos.LanguageString+"/EndlessGameHD");
		MainSceneTextures[2] = (Texture2D)Resources.Load("MainScreen/howtoplayhd");
		MainSceneTextures[3] = (Texture2D)Resources.Load("MainScreen/invitefriendsHD");
		MainSceneTextures[4] = (Texture2D)Resources.Load("Translated/"+GameInfos.LanguageString+"/LeaderBoardHD");
		MainSceneTextures[5] = (Texture2D)Resources.Load("MainScreen/logo"+prirazka);
		MainSceneTextures[6] = (Texture2D)Resources.Load("MainScreen/moregamesHD");
		MainSceneTextures[7] = (Texture2D)Resources.Load("MainScreen/settings116");
		MainSceneTextures[8] = (Texture2D)Resources.Load("Translated/"+GameInfos.LanguageString+"/PlayHD");
		MainSceneTextures[9] = (Texture2D)Resources.Load("MainScreen/sounds116");
		MainSceneTextures[10] = (Texture2D)Resources.Load("Translated/"+GameInfos.LanguageString+"/TimedModeHD");
		MainSceneTextures[11] = (Texture2D)Resources.Load("Translated/"+GameInfos.LanguageString+"/UnlimitedLevelsHD");
		MainSceneTextures[12] = (Texture2D)Resources.Load("MainScreen/wood1");
		
		// The three sky layers: 14 is the full-screen base, 15 the rotating layer and 13 the
		// foreground drawn last.
		MainSceneTextures[13]= (Texture2D)Resources.Load("RotateBackground"+prirazka+"/1/Piece1");
		MainSceneTextures[14]= (Texture2D)Resources.Load("RotateBackground"+prirazka+"/1/Piece2");
		MainSceneTextures[15]= (Texture2D)Resources.Load("RotateBackground"+prirazka+"/1/Piece3");
		
		MainSceneTextures[16] = (Texture2D)Resources.Load("Translated/"+GameInfos.LanguageString+"/PlayHD2");
		MainSceneTextures[17] = (Texture2D)Resources.Load("MainScreen/howtoplayhd2");
		MainSceneTextures[18] = (Texture2D)Resources.Load("MainScreen/invitefriendsHD2");
		MainSceneTextures[19] = (Texture2D)Resources.Load("MainScreen/moregamesHD2");
		MainSceneTextures[20] = (Texture2D)Resources.Load("MainScreen/sounds0116");
		
		MainSceneTextures[21] = (Texture2D)Resources.Load("MainScreen/HD1");
		MainSceneTextures[22] = (Texture2D)Resources.Load("MainScreen/HD0");
		
		// HD0 shows while HD is off and HD1 while it is on; the settings block in OnGUI chooses
		// between them.
		HD0Style.normal.background=MainSceneTextures[22];
		HD1Style.normal.background=MainSceneTextures[21];
		
		SettingsStyle.normal.background=MainSceneTextures[7];
		SoundStyle.normal.background=MainSceneTextures[9];
		SoundStyle2.normal.background=MainSceneTextures[20];
		
		// Buttons with an active background swap textures while held; the four mode buttons show
		// their press by moving down instead.
		PlayStyle.normal.background=MainSceneTextures[8];
		PlayStyle.active.background=MainSceneTextures[16];
		UnlimitedStyle.normal.background=MainSceneTextures[11];
		EndlessStyle.normal.background=MainSceneTextures[1];
		LeaderStyle.normal.background=MainSceneTextures[4];
		TimedStyle.normal.background=MainSceneTextures[10];
		HowToPlayStyle.normal.background=MainSceneTextures[2];
		HowToPlayStyle.active.background=MainSceneTextures[17];
		FBInviteStyle.normal.background=MainSceneTextures[3];
		FBInviteStyle.active.background=MainSceneTextures[18];
		MoreGamesStyle.normal.background=MainSceneTextures[6];
		MoreGamesStyle.active.background=MainSceneTextures[19];
		
		guiloaded=true;
		
		woodsize2 = Screen.height/10;
		
		if(GameInfos.FirstLoad){
			GameInfos.FirstLoad=false;
		}
		
	}

	/// <summary>
	/// Stores the size of the level number in actuallevelx and actuallevely for DrawLevel to centre
	/// its label.
	/// </summary>
	void MeasureLevel(int level){
		measuring = LevelFontStyle.CalcSize(new GUIContent(level.ToString()));
		actuallevelx = measuring.x;
		actuallevely = measuring.y;
	}

	/// <summary>
	/// Draws every frame in layers: sky background, then the main menu or level grid, the
	/// how-to-play overlay, and the footer. Each button's click handling runs in the same pass that
	/// draws it.
	/// </summary>
	void OnGUI(){
		if(guiloaded){
			
			// Animation steps only on Repaint events, since OnGUI runs several times per frame and
			// would otherwise advance too far; at 3 degrees a second one 40-degree swing takes
			// about 13 seconds.
			if(skysmer==1 && Event.current.type == EventType.Repaint){
				skyrotating += 3 * Time.deltaTime;
				if(skyrotating>=20){
					skysmer=2;
				}
			}
			else if(skysmer ==2 && Event.current.type == EventType.Repaint){
				skyrotating -= 3 * Time.deltaTime;
				if(skyrotating<=-20){
					skysmer=1;
				}
			}
			
			float backgroundwidth = Screen.width*1.5f;
			float backgroundheight = Screen.height*1.5f;

			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),MainSceneTextures[14]);

			// The group starts a fifth of the screen width left and 300 pixels above the top and
			// is 1.5 times the screen size, so the rotated layer still covers the edges.
			GUI.BeginGroup(new Rect(-Screen.width/5f, -300f, backgroundwidth,backgroundheight));

			GUIUtility.RotateAroundPivot(skyrotating, new Vector2(backgroundwidth/2,backgroundheight/2) );
			GUI.DrawTexture(new Rect(0,0, backgroundwidth, backgroundheight), MainSceneTextures[15]);
			// Reverses the rotation so everything drawn after this is upright again.
			GUIUtility.RotateAroundPivot(-skyrotating, new Vector2(backgroundwidth/2,backgroundheight/2) );

			GUI.EndGroup();
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),MainSceneTextures[13]);
			
			float woodsize = Screen.height/2;
			woodsizeheight = woodsize/5.1f;

			// Width 720 example: width2 102 (integer division), logo 618 by about 397, top buttons
			// 90, Play 432, mode buttons about 296 by 108, footer buttons 180 by about 65.
			float width2=Screen.width/7;
			float logowidth = Screen.width-width2;
			
			// Each size is capped at what looks like its source texture's pixel width, so large
			// screens do not upscale it.
			if(logowidth>1012){
				logowidth=1012;
			}
			
			float logoheight=logowidth/1.5555f;
			
			float topbuttonsize = Screen.width/8;
			if(topbuttonsize>116){
				topbuttonsize=116;
			}
			float playsize = Screen.width-Screen.width/2.5f;
			if(playsize>627){
				playsize=627;
			}
			
			button2size = Screen.width-Screen.width/1.7f;
			if(button2size>470){
				button2size=470;
			}
			button2height = button2size/2.75f;
			float morebuttonsize = Screen.width/4;
			if(morebuttonsize>308){
				morebuttonsize=308;
			}
			
			float morebuttonheight = morebuttonsize/2.75f;
			
			// Main menu view, shown only while neither the level grid nor the how-to-play overlay
			// is open.
			if(!GameInfos.LevelsVisible&&!GameInfos.HowToPlayVisible){
				
				
				//animacia loga
				logomax = 25+(Screen.height/70);
				// The logo bobs height/70 above and below 25 pixels. Lerp approaches the target
				// without reaching it, so the direction flips within 1 pixel of each end.
				logomin = 25-(Screen.height/70);
				if(logostep==1 && Event.current.type == EventType.Repaint){
					logoYpos = Vector2.Lerp(logoYpos,new Vector2(0,logomax),0.8f * Time.deltaTime);
					if(logoYpos.y>=logomax-1){
						logostep=2;
					}
				}
				else if(logostep==2 && Event.current.type == EventType.Repaint){
					logoYpos = Vector2.Lerp(logoYpos,new Vector2(0,logomin),0.8f * Time.deltaTime);
					if(logoYpos.y<=logomin+1){
						logostep=1;
					}
				}
				GUI.DrawTexture(new Rect(Screen.width/2-logowidth/2,logoYpos.y,logowidth,logoheight),MainSceneTextures[5]);
				
				if(GUI.Button(new Rect(10,10,topbuttonsize,topbuttonsize),string.Empty,SettingsStyle)){
					clickplay();
					if(GameInfos.settingsexpanded){
						GameInfos.settingsexpanded=false;
					}
					else{
						GameInfos.settingsexpanded=true;
					}
				}
				
				if(GameInfos.settingsexpanded){
					if(!GameInfos.HDEnabled){
						// Changing HD saves it and reloads scene 0 so Awake loads textures with
						// the new suffix.
						if(GUI.Button(new Rect(12+topbuttonsize,10,topbuttonsize,topbuttonsize),string.Empty,HD0Style)){
							clickplay();
							GameInfos.HDEnabled = true;
							PlayerPrefs.SetInt("HD",1);
							Application.LoadLevel(0);
						}
					}
					else{
						if(GUI.Button(new Rect(12+topbuttonsize,10,topbuttonsize,topbuttonsize),string.Empty,HD1Style)){
							clickplay();
							GameInfos.HDEnabled = false;
							PlayerPrefs.SetInt("HD",0);
							Application.LoadLevel(0);
						}
					}
				}
				
				if(soundenabled){
					// The speaker button sets the saved Sound flag and the camera volume together,
					// so the choice holds after a restart.
					if(GUI.Button(new Rect(Screen.width-(topbuttonsize+10),10,topbuttonsize,topbuttonsize),string.Empty,SoundStyle)){
						clickplay();
						PlayerPrefs.SetInt("Sound",0);
						soundenabled=false;
						Camera.main.GetComponent<AudioSource>().volume=0;
					}
				}
				else{
					if(GUI.Button(new Rect(Screen.width-(topbuttonsize+10),10,topbuttonsize,topbuttonsize),string.Empty,SoundStyle2)){
						clickplay();
						soundenabled=true;
						PlayerPrefs.SetInt("Sound",1);
						Camera.main.GetComponent<AudioSource>().volume=1;
					}
				}
				
				layerSelectPos=new Rect((Screen.width/2-playsize/2),(Screen.height/2-playsize/2)+playsize/10,playsize,playsize);
				curEvent = Event.current;
				
				
				
				// Matches the Play button's rectangle; it only logs, once per press.
				if(layerSelectPos.Contains(curEvent.mousePosition)&&mousedown&&playclick1){
					playclick1=false;
					Debug.Log("Click");
				}
				
				
				// Play opens the level drawer through a fade rather than starting a game.
				if(GUI.Button(new Rect((Screen.width/2-playsize/2),(Screen.height/2-playsize/2)+playsize/10,playsize,playsize),string.Empty,PlayStyle)){
					clickplay();
					StartCoroutine(showleveldrawer(true));
				}
				
				// Mode buttons form a 2x2 block: left column at width/2 - button2size, right
				// column at width/2; Timed and Leaderboard sit two button heights above the
				// bottom, Unlimited and Endless three.
				layerSelectPos=new Rect(Screen.width/2-button2size/2-button2size/2,Screen.height-button2height-button2height,button2size,button2height);
				curEvent = Event.current;
				if(layerSelectPos.Contains(curEvent.mousePosition)){
					// While held over its button, the button moves down a third of woodpadding;
					// the button is then drawn at that y.
					if(mousedown)
						timemodeY=woodpadding/3;
					else
						timemodeY=0;
				}
				else{
					timemodeY=0;
				}
				

				if(GUI.Button(new Rect(Screen.width/2-button2size/2-button2size/2,Screen.height-button2height-button2height+timemodeY,button2size,button2height),string.Empty,TimedStyle)){
					clickplay();
					StartCoroutine(StartGame(1,4));
				}

				layerSelectPos=new Rect(Screen.width/2-button2size/2+button2size/2,Screen.height-button2height-button2height,button2size,button2height);
				curEvent = Event.current;
				if(layerSelectPos.Contains(curEvent.mousePosition)){
					if(mousedown)
					leaderY=woodpadding/3;
					else
					leaderY=0;

				}
				else{
					leaderY=0;
				}

				
				if(GUI.Button(new Rect(Screen.width/2-button2size/2+button2size/2,Screen.height-button2height-button2height+leaderY,button2size,button2height),string.Empty,LeaderStyle)){
					clickplay();
					// Shows the leaderboard when already signed in; otherwise
					// GameInfos.GooglePlayAuth(true) is called and the leaderboard is not shown on
					// this click.
					if(GameInfos.AlreadyAuth){
						Social.ShowLeaderboardUI();
					}
					else{
						GameInfos.GooglePlayAuth(true);
					}
				}
				
				layerSelectPos=new Rect(Screen.width/2-button2size/2-button2size/2,Screen.height-button2height-button2height-button2height,button2size,button2height);
				curEvent = Event.current;
				if(layerSelectPos.Contains(curEvent.mousePosition)){
					if(mousedown)
					unlimitedY=woodpadding/3;
					else
					unlimitedY=0;

				}
				else{
					unlimitedY=0;
				}

				if(GUI.Button(new Rect(Screen.width/2-button2size/2-button2size/2,Screen.height-button2height-button2height-button2height+unlimitedY,button2size,button2height),string.Empty,UnlimitedStyle)){
					clickplay();
					StartCoroutine(StartGame(1,2));
				}
				
				layerSelectPos=new Rect(Screen.width/2-button2size/2+button2size/2,Screen.height-button2height-button2height-button2height,button2size,button2height);
				curEvent = Event.current;
				if(layerSelectPos.Contains(curEvent.mousePosition)){
					if(mousedown)
					endlessY=woodpadding/3;
					else
					endlessY=0;

				}
				else{
					endlessY=0;
				}

				if(GUI.Button(new Rect(Screen.width/2-button2size/2+button2size/2,Screen.height-button2height-button2height-button2height+endlessY,button2size,button2height),string.Empty,EndlessStyle)){
					clickplay();
					StartCoroutine(StartGame(1,3));
				}
				
				
				
			}
			
			// Level grid view: a banner with the shadowed title, then 16 buttons in 4 rows of 4.
			if(GameInfos.LevelsVisible&&!GameInfos.HowToPlayVisible){
				
				
				GUI.DrawTexture(new Rect(woodpadding/3,woodpadding,Screen.width-woodpadding,woodsizeheight),MainSceneTextures[12]);
				
				// Title is drawn twice, the shadow style woodpadding/4 lower first, so the white
				// text sits on top.
				GUI.Label ( new Rect(Screen.width/2-measuredtop/2,woodpadding+woodsizeheight/2-measuredtopy/2+(woodpadding/4),statssize,statssize2),GameInfos.Languages[GameInfos.languageID][1],TOPStyle2);
				GUI.Label ( new Rect(Screen.width/2-measuredtop/2,woodpadding+woodsizeheight/2-measuredtopy/2,statssize,statssize2),GameInfos.Languages[GameInfos.languageID][1],TOPStyle);
				
				// Grid area is the screen width less 2 woodpadding and the height less 6
				// woodpadding plus 100; the smaller sets the button size.
				screenwidth = Screen.width-woodpadding*2;
				screenheight = Screen.height-((woodpadding*6) + 100);
				usingsize = screenwidth;
				if(screenheight<screenwidth){
					usingsize=screenheight;
				}
				
				// Width 720, height 1280 example: woodpadding 14, area 692 by 1096, buttonsize
				// about 160.9; the 160 snap needs a width of at least 1360, so it stays.
				buttonsize = usingsize/4.3f;
				if(buttonsize>150&&buttonsize<165&&Screen.width>=1360){
					buttonsize=160;
				}
				
				lifesize = buttonsize/6;
				if(lifesize>=53&&lifesize<58){
					lifesize =58;
				}
				fontsize = buttonsize/2.5f;
				
				// Splits what remains after four buttons and 2 woodpadding into five gaps; in the
				// example about 4.1 pixels each.
				horizontalspacing = screenwidth-((buttonsize*4)+(woodpadding*2));
				horizontalspacing/=5;
				
				// Vertical gaps in the example are about 90.5; negative gaps clamp to 0 on short
				// screens.
				verticalspacing = screenheight-(buttonsize*4);
				verticalspacing/=5;
				if(verticalspacing<0)verticalspacing=0;
				if(IgnoreHorizontalSpacing){
					horizontalspacing=0;
				}
				// Half the height left over after buttons and gaps, centring the grid; the example
				// gives 92.
				float verticalplus = Screen.height-(buttonsize*4)-(verticalspacing*5);
				verticalplus/=2;
				float horizontalplus = woodpadding*2;
				
				
				

				// Font is fitted once to a sample three-character label against half the button
				// size; later size changes do not refit it.
				if(!levelfontmeasured){
					levelfontmeasured=true;
					LevelFontStyle.fontSize=50;
					for(int i=0;i<=50;i++){
						measuring =LevelFontStyle.CalcSize(new GUIContent("15."));
						if(measuring.x>(buttonsize/2) || measuring.y>(buttonsize/2)){
							LevelFontStyle.fontSize--;
						}
						else{
							break;
						}
					}
				}
				
				// Column c (0-3) sits at horizontalplus + c*buttonsize + (c+1)*horizontalspacing,
				// rows likewise vertically. Missing saves read as 0 for levels 1-3 and -1 for the
				// rest, as Resetgame writes them.
				DrawLevel(horizontalplus+horizontalspacing,verticalplus+verticalspacing,1,PlayerPrefs.GetInt("Level1",0));
				DrawLevel(horizontalplus+buttonsize+horizontalspacing*2,verticalplus+verticalspacing,2,PlayerPrefs.GetInt("Level2",0));
				DrawLevel(horizontalplus+buttonsize*2+horizontalspacing*3,verticalplus+verticalspacing,3,PlayerPrefs.GetInt("Level3",0));
				DrawLevel(horizontalplus+buttonsize*3+horizontalspacing*4,verticalplus+verticalspacing,4,PlayerPrefs.GetInt("Level4",-1));
				
				DrawLevel(horizontalplus+horizontalspacing,verticalplus+buttonsize+verticalspacing*2,5,PlayerPrefs.GetInt("Level5",-1));
				DrawLevel(horizontalplus+buttonsize+horizontalspacing*2,verticalplus+buttonsize+verticalspacing*2,6,PlayerPrefs.GetInt("Level6",-1));
				DrawLevel(horizontalplus+buttonsize*2+horizontalspacing*3,verticalplus+buttonsize+verticalspacing*2,7,PlayerPrefs.GetInt("Level7",-1));
				DrawLevel(horizontalplus+buttonsize*3+horizontalspacing*4,verticalplus+buttonsize+verticalspacing*2,8,PlayerPrefs.GetInt("Level8",-1));
				
				DrawLevel(horizontalplus+horizontalspacing,verticalplus+buttonsize*2+verticalspacing*3,9,PlayerPrefs.GetInt("Level9",-1));
				DrawLevel(horizontalplus+buttonsize+horizontalspacing*2,verticalplus+buttonsize*2+verticalspacing*3,10,PlayerPrefs.GetInt("Level10",-1));
				DrawLevel(horizontalplus+buttonsize*2+horizontalspacing*3,verticalplus+buttonsize*2+verticalspacing*3,11,PlayerPrefs.GetInt("Level11",-1));
				DrawLevel(horizontalplus+buttonsize*3+horizontalspacing*4,verticalplus+buttonsize*2+verticalspacing*3,12,PlayerPrefs.GetInt("Level12",-1));
				
				DrawLevel(horizontalplus+horizontalspacing,verticalplus+buttonsize*3+verticalspacing*4,13,PlayerPrefs.GetInt("Level13",-1));
				DrawLevel(horizontalplus+buttonsize+horizontalspacing*2,verticalplus+buttonsize*3+verticalspacing*4,14,PlayerPrefs.GetInt("Level14",-1));
				DrawLevel(horizontalplus+buttonsize*2+horizontalspacing*3,verticalplus+buttonsize*3+verticalspacing*4,15,PlayerPrefs.GetInt("Level15",-1));
				DrawLevel(horizontalplus+buttonsize*3+horizontalspacing*4,verticalplus+buttonsize*3+verticalspacing*4,16,PlayerPrefs.GetInt("Level16",-1));
				
				// Half a button, capped at 46 pixels.
				closesize = buttonsize/2;
				if(closesize>46){
					closesize=46;
				}

			}
			
			// The how-to-play content is drawn by GameInfos.VirtualOnGUI, and both views above
			// stay hidden while it shows.
			if(GameInfos.HowToPlayVisible){
				GameInfos.VirtualOnGUI();
			}
			
			
			
			//footer
			GUI.DrawTexture ( new Rect(-70f,Screen.height-woodsize2+(woodsize2/4),Screen.width+140,woodsize2),MainSceneTextures[12]);
			
			// Footer buttons sit 1.1 button heights above the bottom edge: the invite button on
			// the left, More Games centred, How To Play on the right. The invite and More Games
			// buttons open web pages.
			if(GUI.Button(new Rect(10f,Screen.height-morebuttonheight*1.1f,morebuttonsize,morebuttonheight),string.Empty,FBInviteStyle)){
				clickplay();
				
				Application.OpenURL("http://games.example/ncmfb.php");
			}
			
			
			// Opening how-to-play here only sets the flag; Escape does not clear it.
			if(GUI.Button(new Rect(Screen.width-morebuttonsize-10,Screen.height-morebuttonheight*1.1f,morebuttonsize,morebuttonheight),string.Empty,HowToPlayStyle)){
				clickplay();
				GameInfos.HowToPlayVisible = true;
			}
			
			// Each footer button gets two caption lines from Languages entries 2 to 7, placed at
			// 0.95 and 0.55 button heights above the bottom.
			GUI.Label ( new Rect(Screen.width-morebuttonsize-10+statssize/2.5f,Screen.height-morebuttonheight*0.95f,statssize,statssize2),GameInfos.Languages[GameInfos.languageID][2],MiniStatsStyle7);
			GUI.Label ( new Rect(Screen.width-morebuttonsize-10+statssize/2.5f,Screen.height-morebuttonheight*0.55f,statssize,statssize2),GameInfos.Languages[GameInfos.languageID][3],MiniStatsStyle7);
			
			GUI.Label ( new Rect((Screen.width/2-morebuttonsize/2)+statssize/2.2f,Screen.height-morebuttonheight*0.95f,statssize,statssize2),GameInfos.Languages[GameInfos.languageID][4],MiniStatsStyle7);
			GUI.Label ( new Rect((Screen.width/2-morebuttonsize/2)+statssize/2.2f,Screen.height-morebuttonheight*0.55f,statssize,statssize2),GameInfos.Languages[GameInfos.languageID][5],MiniStatsStyle7);

			GUI.Label ( new Rect(10+statssize/2.8f,Screen.height-morebuttonheight*0.95f,statssize,statssize2),GameInfos.Languages[GameInfos.languageID][6],MiniStatsStyle7);
			GUI.Label ( new Rect(10+statssize/2.8f,Screen.height-morebuttonheight*0.55f,statssize,statssize2),GameInfos.Languages[GameInfos.languageID][7],MiniStatsStyle7);
			
			
			if(GUI.Button(new Rect(Screen.width/2-morebuttonsize/2,Screen.height-morebuttonheight*1.1f,morebuttonsize,morebuttonheight),string.Empty,MoreGamesStyle)){
				clickplay();
				Application.OpenURL("https://play.google.com/store/apps/developer?id=games.example");
			}
			
		}
		
	}
}
