/*
 * Runs the end-of-round screen. Awake counts the finished game, picks the heading from
 * GameInfos.EndType, loads the textures into EndTextures, and sizes the layout values and fonts to
 * the screen. OnGUI then redraws, on every GUI event, the swaying sky and scrolling water, the
 * heading panel, the coin balance, three bottom buttons and a large end button chosen by EndType.
 * Sky and water advance only on Repaint events, so they move once per frame however many events
 * arrive. Leaving goes through StartGame or MainScene: each sets shared GameInfos values, fades
 * the camera's Fading component out and loads another scene after half a second.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
public class EndSceneScript : MonoBehaviour {
	/// <summary>
	/// Awake fills slots by fixed index and OnGUI reads them by the same indices, so moving a
	/// texture means changing both places.
	/// </summary>
	Texture2D[] EndTextures = new Texture2D[20];
	float coinsx;  
	float youhavewidth;
    float youhaveheight;
    float coinswidth;
    float coinswidth2;
    float coinsheight;
    	float waterposition;
	/// <summary>
	/// These initialisers read Screen when the component is created, not in Awake.
	/// </summary>
	float backgroundwidth = Screen.width * 1.5f;
	float backgroundheight = Screen.height * 1.5f;
	/// <summary>
	/// Current sky angle in degrees, bounced between -20 and 20; skysmer is 1 while it rises and 2
	/// while it falls.
	/// </summary>
	float skyrotating = -20;
    float playsize = Screen.width - (Screen.width / 2f);
	int skysmer = 1;
	float coinssize;
	/// <summary>
	/// Static, so these values are shared by every instance and survive a reload; Awake recomputes
	/// them each time.
	/// </summary>
	static float startgamey;
	static float startgamex = 0;
	static float gamewidth;
	static float gameheight;
	float waterposition2 = -Screen.width;
    public int EndType = 1;
	float woodsize;
	float woodpadding;
	float woodsizeheight;
	float statssize;
	float statssize2;
	GUIStyle MiniStatsStyle7 = new GUIStyle();
	GUIStyle TOPStyle = new GUIStyle();
    GUIStyle TOPStyle2 = new GUIStyle();
    GUIStyle MoreGamesStyle = new GUIStyle();
    GUIStyle HowToPlayStyle = new GUIStyle();
    GUIStyle FBInviteStyle = new GUIStyle();
	Font GameFont;
	string TOPString = "PREHRAL SI ! :(";
float measuredtop;
float measuredtopy;
/// <summary>
/// Screen.height / 10 is integer division before the float assignment, so 605 gives 60, not 60.5.
/// </summary>
float woodsize2 = Screen.height / 10;
	Vector2 measuring = new Vector2(0,0);
	bool mousedown;
	int coins;
	AudioClip mainclick;
	GUIStyle YouHaveStyle = new GUIStyle();
    GUIStyle CoinsStyle = new GUIStyle();
	GUIStyle EmptyStyle = new GUIStyle();
	Rect layerSelectPos;
	Event curEvent;
	/// <summary>
	/// With Fading's default fadeSpeed of 2, alpha goes from 0 to 1 in 0.5 s, the same as this
	/// wait, so scene 2 loads just as the screen turns opaque.
	/// </summary>
	IEnumerator StartGame(int levelid) {
		GameInfos.LevelID = levelid;
		GameInfos.GameType = 1;
		Camera.main.GetComponent<Fading>().BeginFade(1);//fade out
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(2);
}
	/// <summary>
	/// levels is stored in GameInfos.LevelsVisible for scene 0 to read; Escape passes true and the
	/// EndType 3 button passes false.
	/// </summary>
	IEnumerator MainScene(bool levels) {
		GameInfos.LevelsVisible = levels;
		Camera.main.GetComponent<Fading>().BeginFade(1);//fade out
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(0);
}

void Awake(){
// EndType 2 rounds are not added to the games total; every other type increments it and saves both
// the preference and the mini stats.
if(GameInfos.EndType != 2){
	GameInfos.TotalGames ++;
	PlayerPrefs.SetInt ("games", GameInfos.TotalGames);
	GameInfos.SaveMiniStats();
	}
	TOPString = GameInfos.Languages[GameInfos.languageID][8];
mainclick = (AudioClip)Resources.Load("Sounds/Effects/mainclick");
	// A player without a saved balance is shown 1000, the save's default.
	coins = PlayerPrefs.GetInt ("coins", 1000);
// Overrides the default heading from entry 8. EndType 3 appends the last score, for example
// "<entry 11>: 1200"; any other value keeps entry 8.
if(GameInfos.EndType == 1){
TOPString = GameInfos.Languages[GameInfos.languageID][9];
}else if(GameInfos.EndType == 2){
TOPString = GameInfos.Languages[GameInfos.languageID][10];
}else if(GameInfos.EndType == 3){
TOPString = GameInfos.Languages[GameInfos.languageID][11] + ": " + GameInfos.LastScore;
}
woodsize2 = Screen.height / 10;
	GameFont = (Font)Resources.Load("Fonts/LuckiestGuy");
EndTextures[0] = (Texture2D)Resources.Load("RotateBackground/2/Piece1");
	EndTextures[1] = (Texture2D)Resources.Load("RotateBackground/2/Piece2");
	EndTextures[2] = (Texture2D)Resources.Load("RotateBackground/2/Piece3");
	EndTextures[3] = (Texture2D)Resources.Load("RotateBackground/2/Piece4");
EndTextures[4] = (Texture2D)Resources.Load("GameScreen/wood1");
	EndTextures[5] = (Texture2D)Resources.Load("GameScreen/window");
	EndTextures[6] = 		(Texture2D)Resources.Load("Other/Noah");
	EndTextures[7] = (Texture2D)Resources.Load("MainScreen/moregamesHD");
EndTextures[8] = (Texture2D)Resources.Load("MainScreen/howtoplayhd");
	EndTextures[9] = (Texture2D)Resources.Load("MainScreen/invitefriendsHD");
    EndTextures[10] = (Texture2D)Resources.Load("Other/Coins");
	EndTextures[11] = (Texture2D)Resources.Load("Translated/" + (GameInfos.LanguageString) + "/LevelFailedHD");
	EndTextures[12] = (Texture2D)Resources.Load("Translated/" + (GameInfos.LanguageString) + "/NextLevelHD");
	EndTextures[13] = (Texture2D)Resources.Load("Other/empty");
EndTextures[14] = (Texture2D)Resources.Load("MainScreen/howtoplayhd2");
	EndTextures[15] = (Texture2D)Resources.Load("MainScreen/invitefriendsHD2");
	EndTextures[16] = (Texture2D)Resources.Load("MainScreen/moregamesHD2");
	EndTextures[17] = (Texture2D)Resources.Load("Translated/" + (GameInfos.LanguageString) + "/GameMenuHD");
	// Normal and active backgrounds differ, so each button shows its second texture while it is
	// pressed.
	HowToPlayStyle.normal.background = EndTextures[8];
	HowToPlayStyle.active.background = EndTextures[14];
	FBInviteStyle.normal.background = EndTextures[9];
	FBInviteStyle.active.background = EndTextures[15];
	MoreGamesStyle.normal.background = EndTextures[7];
	MoreGamesStyle.active.background = EndTextures[16];
	EmptyStyle.normal.background = EndTextures[13];
	waterposition = 0;
	waterposition2 = -(Screen.width / 1.01f);
	// For a 1000x600 screen: woodpadding 20, gamewidth 920, coinssize 230, woodsizeheight about
	// 58.8, statssize about 274.3, statssize2 about 152.4, gameheight about 253.8.
	woodpadding = Screen.width/50;
	gamewidth = Screen.width - (woodpadding * 4);
	coinssize = (gamewidth / 4);
	woodsize = Screen.height / 2;
	woodsizeheight = woodsize / 5.1f;
	statssize = (Screen.width - (woodpadding * 2)) / 3.5f;
	statssize2 = statssize / 1.8f;
	gameheight = (Screen.height - (woodsizeheight * 2)) - (statssize2 * 1.5f);
	// Same example: startgamex = 500 - 460 = 40, startgamey = 300 - 126.9 - 29.4 + 80 ≈ 223.7, so
	// the panel is centred horizontally and pushed down by four paddings.
	startgamex = Screen.width / 2 - ((gamewidth) / 2);
	startgamey = Screen.height / 2 - (gameheight) / 2 - woodsizeheight/2 + woodpadding*4;
	TOPStyle.font = GameFont;
	TOPStyle.normal.textColor = Color.white;
    TOPStyle2.font = GameFont;
    TOPStyle2.normal.textColor = HexToColor("4F4539");
	MiniStatsStyle7.font = GameFont;
	MiniStatsStyle7.fontSize = 16;
	MiniStatsStyle7.normal.textColor = Color.white;
  YouHaveStyle.font = GameFont;
	YouHaveStyle.fontSize = 16;
	YouHaveStyle.normal.textColor = Color.black;
	CoinsStyle.font = GameFont;
	CoinsStyle.fontSize = 16;
	CoinsStyle.normal.textColor = Color.black;
	TOPStyle.fontSize = 50;
	TOPStyle2.fontSize = 50;	
	// Shrinks the heading one point at a time from 50 until it is at most half of woodsize2 high
	// and two thirds of the screen wide. This takes at most 51 tries; if nothing fits, measuredtop
	// and measuredtopy stay 0.
	for(int i=0;i<=50;i++){
		measuring = TOPStyle.CalcSize(new GUIContent(TOPString));
			if(measuring.y > woodsize2/2 || measuring.x > Screen.width/1.5f){
				TOPStyle.fontSize -= 1;
			}else{
				// The shadow style copies the fitted size so both heading layers line up.
				TOPStyle2.fontSize = TOPStyle.fontSize;
			measuredtop = measuring.x;
			measuredtopy = measuring.y;
				break;	
			}
	}

	MiniStatsStyle7.fontSize = 50;	
// Fits entry 0 into about half a stats cell; the resulting size is then used for every
// bottom-button caption.
for(int i=0;i<=50;i++){
		measuring = MiniStatsStyle7.CalcSize(new GUIContent(GameInfos.Languages[GameInfos.languageID][0]));
			if(measuring.x > statssize/1.9f || measuring.y > statssize2/2){
				MiniStatsStyle7.fontSize -= 1;
			}else{
				break;	
			}
	}
		YouHaveStyle.fontSize = 50;	
for(int i=0;i<=50;i++){
		// The "you have" line must fit within coinssize wide and a fifth of coinssize high. Entry
		// 13 is measured at the size that fits so its line can be centred too.
		measuring = YouHaveStyle.CalcSize(new GUIContent(GameInfos.Languages[GameInfos.languageID][12] + ":"));
			if(measuring.x > coinssize || measuring.y > coinssize/5){
				YouHaveStyle.fontSize -= 1;
			}else{
			youhavewidth = measuring.x;
			youhaveheight = measuring.y;
measuring = YouHaveStyle.CalcSize(new GUIContent(GameInfos.Languages[GameInfos.languageID][13]));
			coinswidth2 = measuring.x;
				break;	
			}
	}

CoinsStyle.fontSize = 50;	
for(int i=0;i<=50;i++){
		// Sized to the balance read in Awake; the value is not reread, so a later change would
		// keep the old size.
		measuring = CoinsStyle.CalcSize(new GUIContent(coins.ToString()));
			if(measuring.x > coinssize || measuring.y > coinssize/2){
				CoinsStyle.fontSize -= 1;
			}else{
			coinswidth = measuring.x;
			coinsheight = measuring.y;
				break;	
			}
	}
}
    void clickplay() {
   Camera.main.GetComponent<AudioSource>().PlayOneShot(mainclick, 1.0f);
}
	/// <summary>
	/// Expects six hex digits, two per channel, and returns an opaque colour. A shorter string
	/// makes Substring throw, and non-hex digits make byte.Parse throw.
	/// </summary>
	Color HexToColor(string hex)
	{
	  	byte r = byte.Parse(hex.Substring(0,2), NumberStyles.HexNumber);
	  	byte g = byte.Parse(hex.Substring(2,2), NumberStyles.HexNumber);
	  	byte b = byte.Parse(hex.Substring(4,2), NumberStyles.HexNumber);
	  	return new Color32(r,g,b, 255);
	}
void OnGUI () {
	// Limited to Repaint because OnGUI runs several times in a frame while GetKeyDown stays true
	// for that whole frame; without it, several MainScene coroutines would start.
	if (Input.GetKeyDown(KeyCode.Escape) && Event.current.type == EventType.Repaint)
    {
	StartCoroutine(MainScene(true));
    }

// Held-button state, read once per GUI call and used for the pressed look of the end button.
if(Input.GetMouseButton (0)){
		mousedown = true;
	}else{
		mousedown = false;
	}
	// At 3 degrees per second a full sweep from -20 to 20 takes about 13 s; the angle can pass the
	// bound slightly before the direction flips.
	if(skysmer == 1 && Event.current.type == EventType.Repaint){
	skyrotating += 3*Time.deltaTime;
	if(skyrotating >= 20){
		skysmer = 2;
		} 
}else if(skysmer == 2 && Event.current.type == EventType.Repaint){
	skyrotating -= 3*Time.deltaTime;
	if(skyrotating <= -20){
		skysmer = 1;
		} 	
	}
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), EndTextures[0]);

	// The group is oversized and offset up and left so the rotated sky still covers the screen.
	// The second RotateAroundPivot undoes the first, so later draws are not rotated.
	GUI.BeginGroup(new Rect(-Screen.width/5f, -300, backgroundwidth, backgroundheight));
	GUIUtility.RotateAroundPivot(skyrotating, new Vector2(backgroundwidth/2, backgroundheight/2));
		GUI.DrawTexture (new Rect (0, 0, backgroundwidth, backgroundheight), EndTextures[2]);
		GUIUtility.RotateAroundPivot(-skyrotating, new Vector2(backgroundwidth/2, backgroundheight/2));
		GUI.EndGroup();

		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), EndTextures[3]);

		// Two screen-wide water strips scroll right at 60 px/s, starting almost edge to edge.
		if(Event.current.type == EventType.Repaint){
		waterposition += 60*Time.deltaTime;
	waterposition2 += 60*Time.deltaTime;
		}
	// A strip that leaves the right edge jumps 0.98 screen widths left of the other strip, so the
	// pair overlaps slightly and leaves no gap.
	if(waterposition >= Screen.width){
		waterposition = waterposition2 - Screen.width * 0.98f;
}else if(waterposition2 >= Screen.width){
		waterposition2 = waterposition - Screen.width * 0.98f;
}
				GUI.DrawTexture (new Rect (waterposition2, Screen.height - Screen.height /6, Screen.width, Screen.height/6), EndTextures[1]);
				GUI.DrawTexture (new Rect (waterposition, Screen.height - Screen.height /6, Screen.width, Screen.height/6), EndTextures[1]);
// While the how-to-play view is open, GameInfos.VirtualOnGUI draws it in place of the panel,
// heading and coins.
if(!GameInfos.HowToPlayVisible){
GUI.DrawTexture (new Rect (startgamex, startgamey, gamewidth, gameheight), EndTextures[5]);
GUI.DrawTexture(new Rect(woodpadding / 3, woodpadding, Screen.width - (woodpadding), woodsizeheight), EndTextures[4]);
// Shadow copy drawn a quarter padding lower first, then the white heading over it; both are
// centred using the width measured in Awake.
GUI.Label(new Rect(Screen.width/2 - (measuredtop/2), woodpadding +(woodsizeheight/2) - (measuredtopy/2) + woodpadding/4 , statssize, statssize2), (TOPString), TOPStyle2);
GUI.Label(new Rect(Screen.width/2 - (measuredtop/2), woodpadding +(woodsizeheight/2) - (measuredtopy/2), statssize, statssize2), (TOPString), TOPStyle);
GUI.DrawTexture (new Rect (startgamex, startgamey, gamewidth, gameheight), EndTextures[6]);
}else{
GameInfos.VirtualOnGUI();
}
// Bottom plank overhangs 70 px on each side so its ends stay off screen.
GUI.DrawTexture(new Rect(-(70), Screen.height - woodsize2 + (woodsize2/4), Screen.width + (140), woodsize2), EndTextures[4]);
// Buttons are a quarter of the screen wide, capped at 308, with a 2.75:1 shape; 1000 px gives 250
// x about 90.9.
float buttonwidth = Screen.width/4;
if(buttonwidth > 308){buttonwidth = 308;}
float woodsizey = (buttonwidth/2.75f);
		if(GUI.Button(new Rect(10, Screen.height - (woodsizey * 1.1f), buttonwidth, woodsizey), "", FBInviteStyle)) {
    clickplay();
		Application.OpenURL("http://games.example/ncmfb.php");
}
	  if(GUI.Button(new Rect(Screen.width - buttonwidth - 10, Screen.height - (woodsizey * 1.1f), buttonwidth, woodsizey), "", HowToPlayStyle)) {
    clickplay();
	GameInfos.HowToPlayVisible = true;
}
	  if(GUI.Button(new Rect(Screen.width/2 - (buttonwidth/2), Screen.height - (woodsizey * 1.1f), buttonwidth, woodsizey), "", MoreGamesStyle)) {
    clickplay();
	  Application.OpenURL("https://play.google.com/store/apps/developer?id=example-games");
}
// Two caption lines per button, drawn after the buttons so they appear on top: entries 2 and 3 on
// the right, 4 and 5 in the middle, 6 and 7 on the left.
GUI.Label(new Rect(Screen.width - buttonwidth - 10 + statssize/2.5f, Screen.height - (woodsizey * 0.95f), statssize, statssize2), GameInfos.Languages[GameInfos.languageID][2], MiniStatsStyle7);
GUI.Label(new Rect(Screen.width - buttonwidth - 10 + statssize/2.5f, Screen.height - (woodsizey * 0.55f), statssize, statssize2), GameInfos.Languages[GameInfos.languageID][3], MiniStatsStyle7);
GUI.Label(new Rect(Screen.width/2 - (buttonwidth/2) + statssize/2.2f, Screen.height - (woodsizey * 0.95f), statssize, statssize2), GameInfos.Languages[GameInfos.languageID][4], MiniStatsStyle7);
GUI.Label(new Rect(Screen.width/2 - (buttonwidth/2) + statssize/2.2f, Screen.height - (woodsizey * 0.55f), statssize, statssize2), GameInfos.Languages[GameInfos.languageID][5], MiniStatsStyle7);
GUI.Label(new Rect(10 + (statssize/2.8f), Screen.height - (woodsizey * 0.95f), statssize, statssize2), GameInfos.Languages[GameInfos.languageID][6], MiniStatsStyle7);
GUI.Label(new Rect(10 + (statssize/2.8f), Screen.height - (woodsizey * 0.55f), statssize, statssize2), GameInfos.Languages[GameInfos.languageID][7], MiniStatsStyle7);
if(!GameInfos.HowToPlayVisible){
			// Coin icon one coinssize square, raised two coinssize from the panel bottom; the
			// labels below are centred under it using the widths measured in Awake.
			coinssize = (gamewidth / 4);
			coinsx = startgamex + (woodpadding * 4);
			
	GUI.DrawTexture(new Rect(coinsx, startgamey + gameheight - coinssize*2, coinssize, coinssize  ), EndTextures[10]);
	GUI.Label(new Rect(coinsx + coinssize/2 - youhavewidth/2, startgamey + gameheight - (coinssize*2) + coinssize + woodpadding*2, youhavewidth + woodpadding, youhaveheight + woodpadding), GameInfos.Languages[GameInfos.languageID][12] + ":", YouHaveStyle);
			
GUI.Label(new Rect(coinsx + coinssize/2 - coinswidth/2, startgamey + gameheight - (coinssize*2) + coinssize + woodpadding*2 + youhaveheight, coinswidth + woodpadding, coinsheight + woodpadding), coins.ToString(), CoinsStyle);
	GUI.Label(new Rect(coinsx + coinssize/2 - coinswidth2/2, startgamey + gameheight - (coinssize*2) + coinssize + woodpadding*1.3f + youhaveheight + coinsheight, coinswidth + woodpadding, coinsheight + woodpadding), GameInfos.Languages[GameInfos.languageID][13], YouHaveStyle);
// The end button is half the screen width, capped at 627 px.
playsize = Screen.width - (Screen.width / 2f);
            if (playsize > 627)
			{
				playsize = 627;
				
			}
		// No next-level button is drawn when LevelID is 16.
		if(GameInfos.EndType == 1) { 
		if(GameInfos.LevelID != 16) { 
		// While the mouse is held inside layerSelectPos, the texture is drawn at 1/1.1 scale,
		// offset by a twentieth, so it looks pressed.
		if(mousedown){
		layerSelectPos = new Rect(woodpadding, woodpadding*2, playsize, playsize);
			curEvent = Event.current;
		if (layerSelectPos.Contains(curEvent.mousePosition)) {
			        GUI.DrawTexture (new Rect (woodpadding + (playsize/20), (woodpadding*2 + (playsize/20)) + woodpadding*4, playsize/1.1f, playsize/1.1f), EndTextures[12]);
				}else{ 
			        GUI.DrawTexture (new Rect (woodpadding, woodpadding*2 + woodpadding*4, playsize, playsize), EndTextures[12]);
					}	
		}else{
			        GUI.DrawTexture (new Rect (woodpadding, woodpadding*2 + woodpadding*4, playsize, playsize), EndTextures[12]);

		}

		
		// An invisible button over the drawn texture catches the click; EmptyStyle only supplies
		// an empty background.
		if(GUI.Button(new Rect(woodpadding, (woodpadding*2 )/2 + woodpadding*4, playsize, playsize), "", EmptyStyle)) {
    clickplay();
   StartCoroutine(StartGame(GameInfos.LevelID + 1));
}
}
			}

		// Same pressed-look drawing as above, using the failed-level texture.
		if(GameInfos.EndType == 2) { 

		if(mousedown){
		layerSelectPos = new Rect(woodpadding, woodpadding*2, playsize, playsize);
			curEvent = Event.current;
		if (layerSelectPos.Contains(curEvent.mousePosition)) {
			        GUI.DrawTexture (new Rect (woodpadding + (playsize/20), (woodpadding*2 + (playsize/20)) + woodpadding*4, playsize/1.1f, playsize/1.1f), EndTextures[11]);
				}else{ 
			        GUI.DrawTexture (new Rect (woodpadding, woodpadding*2 + woodpadding*4, playsize, playsize), EndTextures[11]);
					}	
		}else{
			        GUI.DrawTexture (new Rect (woodpadding, woodpadding*2 + woodpadding*4, playsize, playsize), EndTextures[11]);

		}

	if(GUI.Button(new Rect(woodpadding, (woodpadding*2 )/2 + woodpadding*4, playsize, playsize), "", EmptyStyle)) {
    clickplay();
}
}
		// Game-menu texture; clicking returns to scene 0 with the level list hidden.
		if(GameInfos.EndType == 3) { 
		if(mousedown){
		layerSelectPos = new Rect(woodpadding, woodpadding*2, playsize, playsize);
			curEvent = Event.current;
		if (layerSelectPos.Contains(curEvent.mousePosition)) {
			        GUI.DrawTexture (new Rect (woodpadding + (playsize/20), (woodpadding*2 + (playsize/20)) + woodpadding*4, playsize/1.1f, playsize/1.1f), EndTextures[17]);
				}else{ 
			        GUI.DrawTexture (new Rect (woodpadding, woodpadding*2 + woodpadding*4, playsize, playsize), EndTextures[17]);
					}	
		}else{
			        GUI.DrawTexture (new Rect (woodpadding, woodpadding*2 + woodpadding*4, playsize, playsize), EndTextures[17]);
		}

		if (GUI.Button(new Rect(woodpadding, (woodpadding * 2) / 2 + woodpadding * 4, playsize, playsize), "", EmptyStyle)) {
            clickplay();
            StartCoroutine(MainScene(false));
			}
		}
}

}
}
