/*
 * Runs one play session of a tile-matching board: a 7-column by 8-row grid of animal tiles drawn
 * with Unity's immediate-mode GUI, where holding the mouse button and dragging over matching
 * neighbours builds a chain that is scored on release. Awake loads assets, computes the layout and
 * fills the grid, then two repeating invokes drive the game: ScriptUpdating every 0.02 s for
 * animations, input release and font fitting, and ScriptUpdatingLong every second for clocks and
 * stored counts. OnGUI draws everything, collects the chain, and collapses and refills emptied
 * columns, while ResetSelecting turns a finished chain or tool use into score, removals and
 * sounds. GameInfos.GameType picks the mode: 1 fixed levels with a star rating, 2 endlessly rising
 * targets, 3 a count-up clock, 4 a five-minute countdown. Tool counts, coins, sound and records
 * live in PlayerPrefs, and state shared with other scenes lives in GameInfos.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// Implements the StartApp ad listener so the coin-bonus ad requested in ScriptUpdating reports
/// back through onReceiveAd or onFailedToReceiveAd.
/// </summary>
public class GameScreenScript : MonoBehaviour, StartApp.StartAppWrapper.AdEventListener {

	/// <summary>
	/// Called once the ad loaded by ScriptUpdating arrives: credits 100 coins to the field and to
	/// PlayerPrefs, mirrors the total into GameInfos, and clears all three bonus flags so
	/// ScriptUpdating requests no further ad before showing this one.
	/// </summary>
	public void onReceiveAd () {
		coins += 100;
		PlayerPrefs.SetInt("coins", coins);
		GameInfos.CoinCollected = coins;
		GameInfos.CoinBonusRunning = false;
		GameInfos.CoinBonus = false;
		GameInfos.RunCoinBonus = false;
		StartApp.StartAppWrapper.showAd ();
	}

	/// <summary>
	/// On a failed load the bonus attempt is given back by decrementing CoinBonusCount, and the
	/// flags are cleared without crediting coins.
	/// </summary>
	public void onFailedToReceiveAd() {
		GameInfos.CoinBonusCount--;
		GameInfos.CoinBonusRunning = false;
		GameInfos.CoinBonus = false;
		GameInfos.RunCoinBonus = false;
	}

	/// <summary>
	/// Folder suffixes chosen in Awake from GameInfos.HDEnabled: prirazka selects the background
	/// folder and prirazka2 the tile folder.
	/// </summary>
	private string prirazka = string.Empty;
	private string prirazka2 = "HD";

	/// <summary>
	/// Sky tilt in degrees, swung between -20 and 20 at 3 degrees per second; skysmer is the
	/// direction, 1 rising and 2 falling.
	/// </summary>
	private float skyrotating = -20;
	private int skysmer = 1;
	
	/// <summary>
	/// Set when the second tile of a chain is a diagonal neighbour; from then on IsAnimalButtonOK
	/// accepts only diagonal steps until ResetSelecting clears it.
	/// </summary>
	private bool lenkriz;
	
	/// <summary>
	/// Shake applied to tile drawing after a scored chain: buzzingoffset grows by buzzadding for
	/// five ticks, then shrinks for five and is reset to zero.
	/// </summary>
	private float buzzadding;
	private float buzzingoffset;

	/// <summary>
	/// buzzstep 1 is the outward half of the shake and 2 the return; buzzcount counts ticks within
	/// the current half.
	/// </summary>
	private int buzzstep = 1;
	private int buzzcount;
	
	/// <summary>
	/// Stays false until ScriptUpdating has fitted all font sizes once; OnGUI draws the board only
	/// after that.
	/// </summary>
	private bool gamemeasured;
	
	/// <summary>
	/// Target of an armed tool: -1 means armed with no tile touched yet, and the first touched tile
	/// then supplies the animal id or row. Ids and rows are never negative, so -1 and the initial
	/// -5 highlight nothing.
	/// </summary>
	private int removeanimalsID = -5;
	private int removelineindex = -1;
	
	private AudioSource sound;
	
	/// <summary>
	/// Effect clips by index: 0 to 2 are pops, 3 a click and 4 a bonus sound, as loaded in Awake.
	/// </summary>
	private AudioClip[] AudioEffects = new AudioClip[5];
	
	private Texture2D[] GameTextures = new Texture2D[30];
	private Texture2D SelectionTexture;
	
	private Texture2D CoinTexture;
	private Texture2D RemovingTexture;

	private Texture2D Combotexture;
	private Texture2D Bubbletexture;
	
	/// <summary>
	/// Indexed by animal id 0 to 19; AnimalSounds plays for four-tile chains and AnimalSounds2 for
	/// longer ones, as chosen in PlayAnimal.
	/// </summary>
	private Texture2D[] Animals = new Texture2D[20];
	private AudioClip[] AnimalSounds = new AudioClip[20];
	private AudioClip[] AnimalSounds2 = new AudioClip[20];
	
	private GUIStyle[] AnimalStyles = new GUIStyle[20];
	
	private GUIStyle SettingsStyle = new GUIStyle();

	private GUIStyle SoundStyle = new GUIStyle();
	private GUIStyle SoundStyle2 = new GUIStyle();
		
	private GUIStyle HowToPlayStyle = new GUIStyle();

	private GUIStyle PauseStyle = new GUIStyle();
	private GUIStyle MenuStyle = new GUIStyle();
	private GUIStyle ShopStyle = new GUIStyle();
	private GUIStyle TransparentButton = new GUIStyle();
	
	private GUIStyle RemoveAnimalsStyle = new GUIStyle();
	private GUIStyle RemoveLineStyle = new GUIStyle();

	private GUIStyle RemoveAnimalsStyle2 = new GUIStyle();
	private GUIStyle RemoveLineStyle2 = new GUIStyle();
	
	private bool playclick;
	
	/// <summary>
	/// Width of the top-right sound button: Screen.width/8 capped at 116 in ReloadSizes.
	/// </summary>
	private static float buttonssize = 0;
	
	private AudioClip mainclick;
	private void clickplay() {
		Camera.main.GetComponent<AudioSource>().PlayOneShot(mainclick, 1);
	}
		
	/// <summary>
	/// All static sizes below are written by ReloadSizes from the screen size; see its worked
	/// example.
	/// </summary>
	private static float woodsize;
	private static float woodsizeheight;
	private static float morebuttonsize;
	
	private static float morebuttonheight;
	private static float woodpadding;
	private static float woodsize2;
	private static float statssize;
	private static float statssize2;
	private static float pausebuttonsize;
	
	private static float gamewidth;
	private static float gameheight;
		
	private static float startgamex;
	private static float startgamey;
	
	private bool removeanimalsclicked;
	private bool removelineclicked;
	
	/// <summary>
	/// Layout sizes are static so the nested AnimalButton constructors can read them, which means
	/// ReloadSizes must run before any tile is created.
	/// </summary>
	private static float blockpadding;
	private static float blockpaddingy;
	private static float blocksizewidth;
	private static float blocksizeheight;
	
	/// <summary>
	/// Range of animal ids for new tiles, passed to Random.Range(int, int), whose upper bound is
	/// exclusive: the defaults 0 and 6 give ids 0 to 5.
	/// </summary>
	private int gamerandommax = 6;
	private int gamerandommin = 0;
	
	/// <summary>
	/// Animal id of the first tile in the current chain; every later tile must match it.
	/// </summary>
	private int checkinganimalid;
	
	/// <summary>
	/// ButtonIDs of the chain in the order touched. BonusShow holds the positions of removed tiles
	/// for the coin animation.
	/// </summary>
	private List<string> SelectedButtons = new List<string>();
	private List<Rect> BonusShow = new List<Rect>();
	
	/// <summary>
	/// Grid size, both counted from 1; row 1 is the top row.
	/// </summary>
	private int gameplochaY = 8;
	private int gameplochaX = 7;
	
	/// <summary>
	/// The rotating sky layer is drawn 1.5 times the screen size and turned around its centre in
	/// OnGUI.
	/// </summary>
	private float backgroundwidth = Screen.width*1.5f;
	private float backgroundheight = Screen.height*1.5f;
	
	/// <summary>
	/// ButtonID of the last accepted chain tile; adjacency of the next tile is measured from it.
	/// </summary>
	private string LastOKButton = string.Empty;
	
	/// <summary>
	/// Coin animation state: opravujem is on while removed tiles fly as coins, and opravastep rises
	/// from 1 by 0.825 per second on each repaint. OnGUI stops it at 3, so it lasts about 2.4
	/// seconds.
	/// </summary>
	private bool opravujem;
	private float opravastep;
	
	private float measuredstats1;
	private float measuredstats2;
	private float measuredstats3;
	
	/// <summary>
	/// All tiles currently on the board. OvplyvneneX lists the columns that lost tiles and must be
	/// collapsed by OnGUI.
	/// </summary>
	private List<AnimalButton> AnimalButtons = new List<AnimalButton>();
	private List<int> OvplyvneneX = new List<int>();
	
	/// <summary>
	/// Two copies of the water strip scroll right at 60 pixels per second; whichever passes the
	/// right edge is moved behind the other.
	/// </summary>
	private float waterposition;
	private float waterposition2 = -Screen.width;
		
	/// <summary>
	/// Mirrors the left mouse button each ScriptUpdating tick; OnGUI only extends the chain while
	/// it is true.
	/// </summary>
	bool mousedown = false;
	
	/// <summary>
	/// Set after any removal; OnGUI keeps collapsing and refilling columns until a pass moves
	/// nothing.
	/// </summary>
	bool preformmovedown;
	
	private string topscorestring = "Skóre: 0";
	private string toprightstring = "Level: 1";
	
	/// <summary>
	/// Asks ScriptUpdating to refit the top labels' font size.
	/// </summary>
	private bool reloadtopstyle = true;
	
	private bool soundenabled = true;
	
	/// <summary>
	/// Clock fields used by ScriptUpdatingLong for modes 3 and 4.
	/// </summary>
	private int minutes;
	private int seconds;
	private string minutestring = string.Empty;
	private string secondstring = string.Empty;
	
	private Font MiniStatsFont;
	
	private GUIStyle MiniStatsStyle = new GUIStyle();
	private GUIStyle MiniStatsStyle2 = new GUIStyle();
	private GUIStyle MiniStatsStyle3 = new GUIStyle();

	private GUIStyle MiniStatsStyle4 = new GUIStyle();
	private GUIStyle MiniStatsStyle5 = new GUIStyle();
	private GUIStyle MiniStatsStyle6 = new GUIStyle();
	private GUIStyle MiniStatsStyle7 = new GUIStyle();

	private GUIStyle MiniMenuStyle = new GUIStyle();
	private GUIStyle MiniMenuStyleBlack = new GUIStyle();
	private GUIStyle MiniPauseStyle = new GUIStyle();
	
	private GUIStyle TopStyle = new GUIStyle();
	private GUIStyle TopStyle2 = new GUIStyle();
	
	/// <summary>
	/// Measured label widths used to centre text under the menu, pause and shop buttons.
	/// </summary>
	private float menuwidth;
	private float pausewidth;
	private float shopwidth;
	
	private float measureplay1;
	private float measureplay2;
	
	private float measuredtopright;
	private float measuredtop;
	private float measuredtopy;
	
	/// <summary>
	/// Asks ScriptUpdating to refit the bottom-bar font sizes, as after a tool use changes a count.
	/// </summary>
	private bool measurestats;
	
	private int removeanimalscount;
	private int removelinescount;
	private int coins;
	
	private int actualscore;
	
	private int popid;
	/// <summary>
	/// Plays an effect clip through the camera's AudioSource assigned to sound in Awake.
	/// </summary>
	private void PlayEffects(int effectID) {
		sound.PlayOneShot (AudioEffects [effectID], 1);
	}
	
	/// <summary>
	/// Plays the clip as soon as the coroutine starts and finishes on the next frame.
	/// </summary>
	IEnumerator PlayEffects2(int effectID) {
		sound.PlayOneShot (AudioEffects [effectID], 1);
		yield return null;
	}
	
	/// <summary>
	/// Random.Range with integer bounds excludes the upper bound, so popid is 0, 1 or 2, one of the
	/// three pop clips.
	/// </summary>
	private void PlayPop() {

		popid = UnityEngine.Random.Range (0, 3);
		if (popid == 3) {
			popid = 2;
		}

		PlayEffects (popid);
	}

	private int selectedanimalid;
	
	/// <summary>
	/// number is the chain length: 3 plays a pop only, 4 adds the animal's first clip, and anything
	/// else, which from ResetSelecting means 5 or more, adds its second clip.
	/// </summary>
	private void PlayAnimal(int animalid, int number) {
		if (number == 3) {
			PlayPop ();
		}else if (number == 4) {
			PlayPop ();
			sound.PlayOneShot (AnimalSounds [animalid], 1);
		} else {
			PlayPop ();
			sound.PlayOneShot (AnimalSounds2 [animalid], 1);
		}
	}
	
	private int percentcomplete;
	private float casticka;
	
	private float ShipMaxX;
	
	private void CheckIfCompleted() {
		// Integer division: 150 points of a 300 target gives 50. casticka is one hundredth of
		// ShipMaxX, so in mode 1 a 1080-pixel screen puts the ship's target x at 10.8 * 50 = 540.
		percentcomplete = (actualscore * 100)/GameInfos.MaxScore;

		casticka = ShipMaxX/100;
		if (GameInfos.GameType == 1) {
			shipactualx = casticka*percentcomplete;
		}
		
		// At 100 or more, mode 1 starts EndGame only once, guarded by endgamestarted because later
		// removals call this again before the scene changes. Mode 2 moves to the next level
		// without resetting actualscore, so reaching 400 of 400 sets the next target to 800. It
		// also picks a new four-id range and empties the board through RemoveAll so the refill
		// uses that range.
		if (percentcomplete >= 100) {
			if (GameInfos.GameType == 1 && !endgamestarted) {
				endgamestarted = true;
				StartCoroutine(EndGame(1));
			}else if (GameInfos.GameType == 2) {
				PlayEffects(4);
				GameInfos.LevelID++;
				GameInfos.MaxScore += 400;
				toprightstring = GameInfos.Languages [GameInfos.languageID] [22] + ": " + GameInfos.LevelID;
				gamerandommin = UnityEngine.Random.Range (0, 15);
				gamerandommax = gamerandommin + 4;
				RemoveAll();
				reloadtopstyle = true;
			}
		}
	}
	
	/// <summary>
	/// Star rating for mode 1, starting at 3; EditEndRating only ever lowers it, so the result is
	/// the worst rating of any move.
	/// </summary>
	private int endrating = 3;
	private bool endgamestarted;
	private DateTime StartGameTime = DateTime.Now;
	
	private void EditEndRating(int newvalue) {
		Debug.Log ("EditEndRating: " + newvalue);
		if (newvalue < endrating) {
			endrating = newvalue;
		}
		Debug.Log ("END RATING: " + endrating);
	}
	
	/// <summary>
	/// Seconds left in mode 4; 60*5 is five minutes.
	/// </summary>
	private int timeleft = (60*5);
	
	/// <summary>
	/// Wall-clock time of the last scoring move, read by CheckClickingTime; it starts when this
	/// component is created.
	/// </summary>
	private DateTime lastclickingtime = DateTime.Now;

	private float shipmaxy;
	private float shipminy;

	private int shipstep = 1;
	/// <summary>
	/// Ship layer offset: shipxpos.x eases toward shipactualx, and shipYpos.y bobs between 0 and
	/// -20 with shipstep giving the direction.
	/// </summary>
	private Vector2 shipxpos = new Vector2 (0, 0);
	private Vector2 shipYpos = new Vector2 (0, 0);

	private float shipactualx = 0;

	/// <summary>
	/// Time since the move before (lastclickingtime): more than 15 s gives 1 star, more than 8 s
	/// gives 2, otherwise 3.
	/// </summary>
	private void CheckClickingTime() {
		// Each branch recomputes the elapsed wall-clock time, so seconds spent paused or in the
		// shop also count. Example: a move 10 s after the last gives 2, and the rating then stays
		// at most 2 for the rest of the level.
		if (DateTime.Now.Subtract(lastclickingtime).TotalSeconds > 15) {
			EditEndRating(1);
		}else if (DateTime.Now.Subtract (lastclickingtime).TotalSeconds > 8) {
			EditEndRating (2);
		}else if (DateTime.Now.Subtract(lastclickingtime).TotalSeconds <= 8) {
			EditEndRating(3);
		}
		lastclickingtime = DateTime.Now;
	}

	/// <summary>
	/// Called by ScriptUpdating when the mouse is released with at least one tile in
	/// SelectedButtons, so every chain and every tool use is committed here. An armed tool takes
	/// priority over a normal chain; either way, removed positions go into BonusShow and their
	/// columns into OvplyvneneX for the coin animation and the collapse in OnGUI.
	/// </summary>
	private void ResetSelecting() {
		lenkriz = false;
		BonusShow.Clear();
		OvplyvneneX.Clear();

		// Hammer tool: the touched tile set removeanimalsID, so every tile of that animal is
		// removed at 10 points each. The count is re-read from PlayerPrefs, default 5, before
		// decrementing, so the stored value is the one reduced.
		if (removeanimalsclicked) {
			CheckClickingTime();
			PlayEffects(4);
			removeanimalscount = PlayerPrefs.GetInt ("removeanimalscount", 5);
			removeanimalscount--;
			PlayerPrefs.SetInt ("removeanimalscount", removeanimalscount);
			measurestats = true;
			// Matches are collected first and removed afterwards because changing AnimalButtons
			// while the foreach enumerates it would throw.
			List<AnimalButton> bolasvymazani = new List<AnimalButton>();

			foreach (AnimalButton but in AnimalButtons) {
				if (but.AnimalID == removeanimalsID) {
					BonusShow.Add(new Rect(but.RealX, but.RealY, 0, 0));
					bolasvymazani.Add(but);
					if (!OvplyvneneX.Contains(but.X)) {
						OvplyvneneX.Add(but.X);
					}
				}
			}
			
			actualscore += 10*bolasvymazani.Count;
			for (int i = bolasvymazani.Count-1; i>=0; i--) {
				AnimalButtons.Remove(bolasvymazani[i]);
			}
			bolasvymazani.Clear();bolasvymazani=null;
			
			// Starts the coin animation from step 1 and asks OnGUI to collapse the affected
			// columns before the target is checked.
			opravastep = 1;
			opravujem = true;

			preformmovedown = true;
			CheckIfCompleted ();

		}else if (removelineclicked) {
			CheckClickingTime();
			PlayEffects(4);
			removelinescount = PlayerPrefs.GetInt ("removelinescount", 10);
			removelinescount--;
			PlayerPrefs.SetInt ("removelinescount", removelinescount);
			measurestats = true;
			List<AnimalButton> bolasvymazani = new List<AnimalButton>();
						
			foreach (AnimalButton but in AnimalButtons) {
				if (but.Y == removelineindex) {
					BonusShow.Add(new Rect(but.RealX, but.RealY, 0, 0));
					bolasvymazani.Add(but);
					if (!OvplyvneneX.Contains(but.X)) {
						OvplyvneneX.Add(but.X);
					}
				}
			}
			
			actualscore += 10*bolasvymazani.Count;

			for (int i = bolasvymazani.Count-1; i>=0; i--) {
				AnimalButtons.Remove(bolasvymazani[i]);
			}
			bolasvymazani.Clear();bolasvymazani=null;
			
			opravastep = 1;
			opravujem = true;
			
			preformmovedown = true;
			CheckIfCompleted ();
		}
		
		// Clears the highlight on every selected tile and adds their columns too; a column without
		// gaps gives no movement or refill in OnGUI.
		for (int i = 0; i <AnimalButtons.Count; i++) {
			if (AnimalButtons[i].Selected) {
				if (!OvplyvneneX.Contains(AnimalButtons[i].X)) {
					OvplyvneneX.Add(AnimalButtons[i].X);
				}
				AnimalButtons[i].Selected = false;
			}
		}
		// A normal chain needs at least 3 tiles; shorter ones are dropped and OvplyvneneX is
		// emptied so nothing collapses. Example: a 5-tile chain adds 50 points, shows the x5 badge
		// and plays the animal's second clip.
		if (!removeanimalsclicked && !removelineclicked) {
			if (SelectedButtons.Count >= 3) {
				
				if (SelectedButtons.Count >= 5) {
					ShowCombo(SelectedButtons.Count);
				}
				
				CheckClickingTime();
				Buzz ();
				actualscore += 10 * SelectedButtons.Count;
				opravujem = true;
				opravastep = 1;
				
				// Tiles are looked up by ButtonID and removed one by one; selectedanimalid ends as
				// the last tile's animal, which is the chain's animal since every tile matched
				// checkinganimalid.
				for (int i = 0; i<SelectedButtons.Count; i++) {
					AnimalButton but = GetAnimalButtonFromString(SelectedButtons [i]);
					selectedanimalid = but.AnimalID;
					BonusShow.Add(new Rect(but.RealX, but.RealY, 0, 0));
					AnimalButtons.Remove(but);
				}
				preformmovedown = true;
				PlayAnimal (selectedanimalid, SelectedButtons.Count);
				CheckIfCompleted ();
				
				ShowBubble();
			}else{
				OvplyvneneX.Clear();
			}
		}
		
		// Resets chain and tool state for the next touch, so a tool is disarmed after a single
		// use.
		LastOKButton = string.Empty;			
		SelectedButtons.Clear();
		removeanimalsclicked = false;
		removelineclicked = false;
		topscorestring = GameInfos.Languages[GameInfos.languageID][11] + ": " +actualscore;
		
		// Mode 3 stores its best score in PlayerPrefs and GameInfos as soon as it is beaten, not
		// only at the end.
		if (GameInfos.GameType == 3) {
			maxendless = PlayerPrefs.GetInt ("maxendless", 0);
			if (actualscore>maxendless) {
				PlayerPrefs.SetInt("maxendless", actualscore);
				GameInfos.MaxEndless = actualscore;
			}
		}
	}
	
	private int maxendless;

	/// <summary>
	/// Empties the whole board and marks every column, so OnGUI refills it from the current id
	/// range. It adds no score but counts as a move for CheckClickingTime.
	/// </summary>
	private void RemoveAll () {
		CheckClickingTime();
		measurestats = true;
		List<AnimalButton> bolasvymazani = new List<AnimalButton>();
					
		foreach (AnimalButton but in AnimalButtons) {
			bolasvymazani.Add(but);
			if (!OvplyvneneX.Contains(but.X)) {
				OvplyvneneX.Add(but.X);
			}
		}
				
		for (int i = bolasvymazani.Count-1; i>=0; i--) {
			AnimalButtons.Remove(bolasvymazani[i]);
		}
		bolasvymazani.Clear();bolasvymazani=null;
		
		opravastep = 1;
		opravujem = true;
		
		preformmovedown = true;
	}
	
	/// <summary>
	/// Records endtype in GameInfos.EndType and loads scene index 1 after a 1-second fade; 1 comes
	/// from a completed mode-1 level and 3 from the mode-4 clock running out.
	/// </summary>
	private IEnumerator EndGame(int endtype) {
		// Only a completed mode-1 level saves progress: each level's key keeps its best star
		// rating, with -1 meaning nothing stored yet.
		if (GameInfos.GameType == 1 && endtype == 1) {
			int jehoid = PlayerPrefs.GetInt ("Level" + GameInfos.LevelID, -1);
			if (jehoid<endrating) {
				PlayerPrefs.SetInt ("Level" + GameInfos.LevelID, endrating);
			}

			// Reward is score/30 in integer division times the star rating: 310 points with 2
			// stars gives 10 * 2 = 20 coins.
			int actualcoins = PlayerPrefs.GetInt ("coins", 1000);
			int pripocitat = actualscore/30;
			pripocitat *= endrating;
			actualcoins += pripocitat;
			PlayerPrefs.SetInt ("coins", actualcoins);
			GameInfos.CoinCollected = actualcoins;

			// Unlocks the next level by writing 0 when it has no rating yet, keeping any stored
			// rating of 1 to 3. Level 16 is the last one PrepareNormalLevel defines, so nothing is
			// unlocked after it.
			if (GameInfos.LevelID != 16) {
				int jehoid2 = PlayerPrefs.GetInt ("Level" + (GameInfos.LevelID+1), -1);
				if (jehoid2 == 0 || jehoid2 == -1) {
					PlayerPrefs.SetInt ("Level" + (GameInfos.LevelID+1), 0);
				}
				
			}
		}
		
		GameInfos.EndType = endtype;
		Camera.main.GetComponent<FadingNoStart>().BeginFade (1);
		yield return new WaitForSeconds (1);
		Application.LoadLevel (1);
		yield return null;
	}
	
	/// <summary>
	/// Returns to the menu: modes 3 and 4 save their mini stats first, then after a half-second
	/// fade LoadANewLevel(0) loads scene 3 with RedirectTo set to 0.
	/// </summary>
	private IEnumerator MainScene(bool levels) {
		if (GameInfos.GameType == 3 || GameInfos.GameType == 4) {
			GameInfos.SaveMiniStats();
		}
		GameInfos.LevelsVisible = levels;
		Camera.main.GetComponent<FadingNoStart>().BeginFade (1);
		yield return new WaitForSeconds (0.5f);
		LoadANewLevel (0);
	}
	
	/// <summary>
	/// Per-level animal range and target for mode 1. With the exclusive upper bound, levels 1 to 13
	/// use six animals and 14 to 16 eight. Any other LevelID keeps the field defaults 0 and 6 and
	/// whatever MaxScore already holds.
	/// </summary>
	private void PrepareNormalLevel() {
		if (GameInfos.LevelID == 1) {
			gamerandommin = 0;
			gamerandommax = 6;
			GameInfos.MaxScore = 300;
		} else 	if (GameInfos.LevelID == 2) {
			gamerandommin = 6;
			gamerandommax = 12;
			GameInfos.MaxScore = 400;
		}else if (GameInfos.LevelID == 3) {
			gamerandommin = 3;
			gamerandommax = 9;
			GameInfos.MaxScore = 500;
		}else if (GameInfos.LevelID == 4) {
			gamerandommin = 4;
			gamerandommax = 10;
			GameInfos.MaxScore = 600;
		}else if (GameInfos.LevelID == 5) {
			gamerandommin = 5;
			gamerandommax = 11;
			GameInfos.MaxScore = 700;
		}else if (GameInfos.LevelID == 6) {
			gamerandommin = 6;
			gamerandommax = 12;
			GameInfos.MaxScore = 800;
		}else if (GameInfos.LevelID == 7) {
			gamerandommin = 7;
			gamerandommax = 13;
			GameInfos.MaxScore = 900;
		}else if (GameInfos.LevelID == 8) {
			gamerandommin = 8;
			gamerandommax = 14;
			GameInfos.MaxScore = 1000;
		}else if (GameInfos.LevelID == 9) {
			gamerandommin = 9;
			gamerandommax = 15;
			GameInfos.MaxScore = 1500;
		}else if (GameInfos.LevelID == 10) {
			gamerandommin = 10;
			gamerandommax = 16;
			GameInfos.MaxScore = 2000;
		}else if (GameInfos.LevelID == 11) {
			gamerandommin = 11;
			gamerandommax = 17;
			GameInfos.MaxScore = 2500;
		}else if (GameInfos.LevelID == 12) {
			gamerandommin = 12;
			gamerandommax = 18;
			GameInfos.MaxScore = 2000;
		}else if (GameInfos.LevelID == 13) {
			gamerandommin = 13;
			gamerandommax = 19;
			GameInfos.MaxScore = 3000;
		}else if (GameInfos.LevelID == 14) {
			gamerandommin = 0;
			gamerandommax = 8;
			GameInfos.MaxScore = 3500;
		}else if (GameInfos.LevelID == 15) {
			gamerandommin = 4;
			gamerandommax = 12;
			GameInfos.MaxScore = 4000;
		}else if (GameInfos.LevelID == 16) {
			gamerandommin = 5;
			gamerandommax = 13;
			GameInfos.MaxScore = 5000;
		}
	}

	/// <summary>
	/// Stores the destination in GameInfos.RedirectTo and loads scene index 3 instead of the
	/// destination itself.
	/// </summary>
	private void LoadANewLevel(int newlevelid) {
		GameInfos.RedirectTo = newlevelid;
		Application.LoadLevel (3);
	}
	
	/// <summary>
	/// Order matters here: ReloadSizes must finish before GenerateNewGame builds tiles, since
	/// AnimalButton reads the static sizes in its constructor. The two InvokeRepeating calls then
	/// start the 0.02-second and 1-second ticks.
	/// </summary>
	private void Awake() {
		GameInfos.GamePaused = false;
		topscorestring = GameInfos.Languages [GameInfos.languageID] [11] + ": 0";
		toprightstring = GameInfos.Languages [GameInfos.languageID] [22] + ": 1";
		GameInfos.LoadFunctions ();
		
		if (!GameInfos.HDEnabled) {
			prirazka = "SD";
			prirazka2 = "SD";
		} else {
			prirazka = string.Empty;
			prirazka2 = "HD";
		}

		// Sound defaults to on; muting sets the camera AudioSource volume to 0, which also
		// silences effects played through it.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			soundenabled = true;
			Camera.main.GetComponent<AudioSource> ().volume = 1;
		} else {
			soundenabled = false;
			Camera.main.GetComponent<AudioSource> ().volume = 0;
		}
	
		// Modes 2 to 4 use four ids starting at 0 to 14, which stays within the 20 loaded animals.
		// Modes 3 and 4 use a target of 999999999 and end through leaving the screen or, for mode
		// 4, the clock; its label starts at 05:00 to match timeleft.
		if (GameInfos.GameType == 1) {
			PrepareNormalLevel();
			toprightstring = GameInfos.Languages [GameInfos.languageID] [22] + ": " + GameInfos.LevelID;
		}else if (GameInfos.GameType == 2) {
			gamerandommin = UnityEngine.Random.Range(0, 15);
			gamerandommax = gamerandommin + 4;
			GameInfos.MaxScore = 400;
			toprightstring = GameInfos.Languages [GameInfos.languageID] [22] + ": " + GameInfos.LevelID;
		}else if (GameInfos.GameType == 3) {
			gamerandommin = UnityEngine.Random.Range(0, 15);
			gamerandommax = gamerandommin + 4;
			GameInfos.MaxScore = 999999999;
			toprightstring = "00:00";
		}else if (GameInfos.GameType == 4) {
			gamerandommin = UnityEngine.Random.Range(0, 15);
			gamerandommax = gamerandommin + 4;
			GameInfos.MaxScore = 999999999;
			toprightstring = "05:00";
		}
		
		// The ship's travel from 0 to 100 percent spans the screen width.
		ShipMaxX = Screen.width;
		
		MiniStatsFont = (Font)Resources.Load("Fonts/LuckiestGuy");
		
		// Every style starts at size 16; real sizes are fitted later in ScriptUpdating through
		// measurestats and reloadtopstyle.
		MiniStatsStyle.font = MiniStatsFont;
		MiniStatsStyle.fontSize = 16;
		
		MiniStatsStyle2.font = MiniStatsFont;
		MiniStatsStyle2.fontSize = 16;
		
		MiniStatsStyle3.font = MiniStatsFont;
		MiniStatsStyle3.fontSize = 16;
						
		TopStyle.font = MiniStatsFont;
		TopStyle.fontSize = 16;
		TopStyle.normal.textColor = Color.white;
				
		TopStyle2.font = MiniStatsFont;
		TopStyle2.fontSize = 16;
		// TopStyle2 supplies the shadow colour drawn behind TopStyle's white text.
		TopStyle2.normal.textColor = HexToColor("4F4539");
		
		MiniStatsStyle4.font = MiniStatsFont;
		MiniStatsStyle4.fontSize = 16;
		
		MiniStatsStyle7.font = MiniStatsFont;
		MiniStatsStyle7.fontSize = 16;
		MiniStatsStyle7.normal.textColor = Color.white;
		
		MiniMenuStyle.font = MiniStatsFont;
		MiniMenuStyle.fontSize = 16;
		MiniMenuStyle.normal.textColor = Color.white;
		
		MiniMenuStyleBlack.font = MiniStatsFont;
		MiniMenuStyleBlack.fontSize = 16;
		MiniMenuStyleBlack.normal.textColor = Color.black;
		
		MiniPauseStyle.font = MiniStatsFont;
		MiniPauseStyle.fontSize = 16;
		MiniPauseStyle.normal.textColor = Color.white;
		
		MiniStatsStyle5.font = MiniStatsFont;
		MiniStatsStyle5.fontSize = 16;
		
		MiniStatsStyle6.font = MiniStatsFont;
		MiniStatsStyle6.fontSize = 16;
		MiniStatsStyle6.normal.textColor = Color.white;
		
		mainclick = (AudioClip)Resources.Load ("Sounds/Effects/mainclick");
		SelectionTexture = (Texture2D)Resources.Load("Blocks/" + prirazka2 + "/selected");
		
		RemovingTexture = (Texture2D)Resources.Load("Blocks/" + prirazka2 + "/remove");
		
		CoinTexture = (Texture2D)Resources.Load("Blocks/" + prirazka2 + "/coin");
		
		// GameTextures slots are fixed indices used by the styles below and by OnGUI: 11 to 14 are
		// the background layers, 6 the bar texture and 10 the board frame.
		GameTextures[0] = (Texture2D)Resources.Load("GameScreen/coinsHD");
		GameTextures[1] = (Texture2D)Resources.Load("GameScreen/hammerHD");
		GameTextures[2] = (Texture2D)Resources.Load("GameScreen/handsawHD");
		GameTextures[3] = (Texture2D)Resources.Load("GameScreen/menuHD");
		GameTextures[4] = (Texture2D)Resources.Load("GameScreen/pauseHD");
		GameTextures[5] = (Texture2D)Resources.Load("GameScreen/shopHD");
		GameTextures[6] = (Texture2D)Resources.Load("GameScreen/wood1");
		GameTextures[7] = (Texture2D)Resources.Load("MainScreen/sounds116");
		GameTextures[9] = (Texture2D)Resources.Load("MainScreen/howtoplayhd");
		GameTextures[10] = (Texture2D)Resources.Load("GameScreen/window");
				
		GameTextures[11] = (Texture2D)Resources.Load("RotateBackground" + prirazka + "/2/Piece1");
		GameTextures[12] = (Texture2D)Resources.Load("RotateBackground" + prirazka + "/2/Piece2");
		GameTextures[13] = (Texture2D)Resources.Load("RotateBackground" + prirazka + "/2/Piece3");
		GameTextures[14] = (Texture2D)Resources.Load("RotateBackground" + prirazka + "/2/Piece4");
		
		GameTextures[15] = (Texture2D)Resources.Load("GameScreen/hammerHD2");
		GameTextures[16] = (Texture2D)Resources.Load("GameScreen/handsawHD2");
		
		GameTextures[17] = (Texture2D)Resources.Load("GameScreen/hammerHD3");
		GameTextures[18] = (Texture2D)Resources.Load("GameScreen/handsawHD3");
		
		GameTextures[19] = (Texture2D)Resources.Load("GameScreen/hammerHD1");
		GameTextures[20] = (Texture2D)Resources.Load("GameScreen/handsawHD1");
		
		GameTextures[21] = (Texture2D)Resources.Load("Other/black");

		Combotexture = (Texture2D)Resources.Load("Other/combotexture");
		Bubbletexture = (Texture2D)Resources.Load("Other/bubbletexture");
		
		GameTextures [22] = (Texture2D)Resources.Load("MainScreen/howtoplayhd2");
		
		GameTextures [23] = (Texture2D)Resources.Load("MainScreen/sounds0116");
		
		SoundStyle2.normal.background = GameTextures [23];
		SoundStyle.normal.background = GameTextures[7];
		
		HowToPlayStyle.normal.background = GameTextures[9];
		HowToPlayStyle.active.background = GameTextures[22];
		
		PauseStyle.normal.background = GameTextures[4];
		MenuStyle.normal.background = GameTextures[3];
		ShopStyle.normal.background = GameTextures[5];
		
		// Tool styles: the first pair shows the idle buttons and the second pair the armed ones,
		// each with its own pressed texture.
		RemoveAnimalsStyle.normal.background = GameTextures[1];
		RemoveAnimalsStyle.active.background = GameTextures[19];
		
		RemoveLineStyle.normal.background = GameTextures[2];
		RemoveLineStyle.active.background = GameTextures[20];
		
		RemoveAnimalsStyle2.normal.background = GameTextures[15];
		RemoveAnimalsStyle2.active.background = GameTextures[17];
		
		RemoveLineStyle2.normal.background = GameTextures[16];
		RemoveLineStyle2.active.background = GameTextures[18];
		
		AudioEffects[0] = (AudioClip)Resources.Load("Sounds/Effects/Pop1");
		AudioEffects[1] = (AudioClip)Resources.Load("Sounds/Effects/Pop2");
		AudioEffects[2] = (AudioClip)Resources.Load("Sounds/Effects/Pop3");
		AudioEffects[3] = (AudioClip)Resources.Load("Sounds/Effects/clickDD");
		AudioEffects[4] = (AudioClip)Resources.Load("Sounds/Effects/Bonus");
		
		// Tile textures, sounds and styles are loaded for ids 0 to 19, the full span any mode can
		// pick.
		for (int i = 0; i<=19; i++) {
			Animals[i] = (Texture2D) Resources.Load ("Blocks/"+prirazka2+"/"+i);
		}
	
		for (int i = 0; i<=19; i++) {
			AnimalSounds[i] = (AudioClip)Resources.Load("Sounds/Animals/" + i + "/1");
			AnimalSounds2[i] = (AudioClip)Resources.Load("Sounds/Animals/" + i + "/2");
		}
		
		for (int i = 0; i<=19; i++) {
			AnimalStyles[i] = new GUIStyle();
			AnimalStyles[i].normal.background = Animals[i];
		}
		
		ReloadSizes();
		
		GenerateNewGame();
		
		InvokeRepeating("ScriptUpdating", 0.02f, 0.02f);
		
		InvokeRepeating("ScriptUpdatingLong", 1f, 1f);
		
		waterposition = 0;
		waterposition2 = -Screen.width/1.01f;
		
		// Tool counts default to 5 and 10 and coins to 1000 when nothing is stored; every read of
		// these keys uses the same defaults.
		removeanimalscount = PlayerPrefs.GetInt ("removeanimalscount", 5);
	
		removelinescount = PlayerPrefs.GetInt ("removelinescount", 10);

		coins = PlayerPrefs.GetInt ("coins", 1000);
		GameInfos.CoinCollected = coins;
		
		measurestats = true;

		// sound is the camera's AudioSource, the same one clickplay uses.
		sound = Camera.main.GetComponent<AudioSource>();

		AudioSettings.outputSampleRate = 44100;

		// The division is integer before the float conversion: 1920 / 200 gives 9, not 9.6.
		buzzadding = Screen.height/200;
		// Google Play sign-in is attempted only while GameInfos.AlreadyAuth is false.
		if (!GameInfos.AlreadyAuth) {
			GameInfos.GooglePlayAuth(false);
		}
	}
	
	/// <summary>
	/// Tool counts and coins are refreshed every second so purchases made in the shop appear.
	/// While paused, the clocks stop.
	/// </summary>
	private void ScriptUpdatingLong () {
		// Mode 3 counts up from 00:00 and refits the label only when a minute rolls over; mode 4
		// counts down and refits every second.
		if (!GameInfos.GamePaused) {
			removeanimalscount = PlayerPrefs.GetInt ("removeanimalscount", 5);
			removelinescount = PlayerPrefs.GetInt ("removelinescount", 10);
			coins = PlayerPrefs.GetInt ("coins", 1000);
			
			if (GameInfos.GameType == 3) {
				seconds++;
				if (seconds == 60) {
					reloadtopstyle = true;
					seconds = 0;
					minutes++;
				}
				if (minutes<10) {
					minutestring = "0"+minutes;
				} else {
					minutestring = minutes.ToString();
				}
				if (seconds<10) {
					secondstring = "0"+seconds;
				} else {
					secondstring = seconds.ToString();
				}
				toprightstring = minutestring+":"+secondstring;
			}else if (GameInfos.GameType == 4) {
				reloadtopstyle = true;
				// timeleft is split into minutes and seconds: 125 gives 2 and 5, shown as 02:05.
				// At 0 the best timed score is saved and EndGame(3) starts; timeleft keeps falling
				// below 0 afterwards, so this branch does not repeat.
				timeleft--;
				minutes = timeleft/60;
				seconds = timeleft-(minutes*60);
				if (minutes<10) {
					minutestring = "0"+minutes;
				} else {
					minutestring = minutes.ToString();
				}
				if (seconds<10) {
					secondstring = "0"+seconds;
				} else {
					secondstring = seconds.ToString();
				}
				toprightstring = minutestring+":"+secondstring;
				if (timeleft == 0) {
					GameInfos.LastScore = actualscore;
					int jehodnota = PlayerPrefs.GetInt("maxtimed", 0);
					if (actualscore>jehodnota) {
						PlayerPrefs.SetInt("maxtimed", actualscore);
						GameInfos.MaxTimed = actualscore;
					}
					StartCoroutine(EndGame(3));
				}
				
			}
		}
	}
	
	private bool buzzing = false;
	
	/// <summary>
	/// Restarts the tile shake from its outward half; ScriptUpdating advances it.
	/// </summary>
	private void Buzz() {
		buzzstep = 1;
		buzzingoffset = 0;
		buzzing = true;
	}
	
	/// <summary>
	/// Shows the xN badge: the text is measured once with TopStyle's current size, and the badge
	/// starts at 0.8 opacity and combostartsize, a fifth of the board width.
	/// </summary>
	private void ShowCombo(int combocount) {
		combonumber = combocount;
		CalcComboNumber();
		combosize = combostartsize;
		comboanim = 0;
		combostep = 0;
		comboalpha = 0.8f;
		combovisible = true;
	}
	
	/// <summary>
	/// Starts the bubble at full opacity at the last chain position OnGUI stored.
	/// </summary>
	private void ShowBubble() {
		bubblesize = bubblestartsize;
		bubblestep = 0;
		bubblealpha = 1;
		bubblevisible = true;
	}
	
	private void CalcComboNumber() {
		measuring = TopStyle.CalcSize (new GUIContent ("x" + combonumber));
		combotextwidth = measuring.x;
		combotextheight = measuring.y;
	}
	
	/// <summary>
	/// Runs every 0.02 s from Awake's InvokeRepeating, apart from rendering. Besides animation, it
	/// is where a released mouse commits the chain through ResetSelecting and where font sizes are
	/// fitted, which OnGUI waits for through gamemeasured.
	/// </summary>
	private void ScriptUpdating () {
		// A request set in GameInfos.RunCoinBonus becomes one ad load; CoinBonus marks it in
		// progress until a listener callback clears the flags.
		if (GameInfos.RunCoinBonus) {
			GameInfos.CoinBonus = true;
			GameInfos.RunCoinBonus = false;
			StartApp.StartAppWrapper.loadAd (this);
		}

		// Combo timeline in ticks: for 70 ticks the badge fades 0.002 each, 0.8 to 0.66, then for
		// 25 ticks it shrinks one pixel and fades 0.02 each, ending near 0.16 when hidden at tick
		// 95.
		if (combovisible) {
			combostep++;

			if (combostep > 70) {
				comboanim++;
				combosize = combostartsize-comboanim;
				comboalpha -= 0.02f;
			} else {
				comboalpha -= 0.002f;
			}

			if (combostep == (70+25)) {
				combovisible = false;
			}
		}

		// The bubble grows by a tenth of woodpadding per tick while fading 0.06 per tick, so it is
		// fully transparent after about 17 ticks and hidden at tick 40.
		if (bubblevisible) {
			bubblestep++;
			
			bubblesize = bubblestartsize + ((woodpadding/10)*bubblestep);
			bubblealpha -= 0.06f;
			if (bubblestep == 40) {
				bubblevisible = false;
			}
		}
		
		// Escape returns to the menu with GameInfos.LevelsVisible set.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			StartCoroutine (MainScene (true));
		}
	
		// Lerp by 0.8 * deltaTime covers a fraction of the remaining distance each tick, so
		// targets are approached but never exactly reached; the bob therefore switches direction
		// within one pixel of each end.
		shipxpos = Vector2.Lerp(shipxpos, new Vector2(shipactualx, shipactualx), 0.8f*Time.deltaTime);

		shipmaxy = 0;
		shipminy = -20;

		if (shipstep == 1) {
						shipYpos = Vector2.Lerp (shipYpos, new Vector2 (0, shipmaxy), 0.8f * Time.deltaTime);
						if (shipYpos.y >= shipmaxy - 1) {
								shipstep = 2;
						}
		} else if (shipstep == 2) {
						shipYpos = Vector2.Lerp (shipYpos, new Vector2 (0, shipminy), 0.8f * Time.deltaTime);
						if (shipYpos.y <= shipminy + 1) {
							shipstep = 1;
						}
		}
		
		if (buzzing) {
			if (buzzstep == 1) {
				buzzcount++;
				buzzingoffset+=buzzadding;
				if (buzzcount>=5) {
					buzzcount=0;
					buzzstep=2;
				}
			} else if (buzzstep == 2) {
				buzzcount++;
				buzzingoffset-=buzzadding;
				if (buzzcount>=5) {
					buzzing = false;
					buzzingoffset=0;
					buzzcount=0;
				}
			}
		}
		
		if (playclick) {
			playclick = false;
			PlayEffects (3);
		}
		
		// Releasing the mouse with a chain or armed-tool touch in progress commits it; this is the
		// only call to ResetSelecting.
		if (Input.GetMouseButton(0)) {
			mousedown = true;
		} else {
			if (SelectedButtons.Count >0) {
				ResetSelecting();
			}
			
			mousedown = false;
		}
		
		if (skysmer == 1) {
			skyrotating += 3*Time.deltaTime;
			if (skyrotating >= 20) {
				skysmer = 2;
			}
		}else if (skysmer == 2) {
			skyrotating -= 3*Time.deltaTime;
			if (skyrotating <= -20) {
				skysmer = 1;
			}
		}
		
		waterposition += 60*Time.deltaTime;
		waterposition2 += 60*Time.deltaTime;
		
		// A strip passing the right edge is placed 0.98 screen widths left of the other, so the
		// two overlap by 2 percent of the width.
		if (waterposition >= Screen.width) {
			waterposition = waterposition2-Screen.width*0.98f;
		} else if (waterposition2 >= Screen.width) {
			waterposition2 = waterposition-Screen.width*0.98f;
		}
		
		// Fits the score label: size starts at 50 and drops by one until its height is at most a
		// third of woodsize2, within 51 tries. The shadow style follows each step, and the
		// right-hand label is then measured at the resulting size.
		if (reloadtopstyle) {
			reloadtopstyle = false;
			TopStyle.fontSize = 50;
			TopStyle2.fontSize = 50;
			for (int i = 0; i <= 50; i++) {
				measuring = TopStyle.CalcSize (new GUIContent (topscorestring));
				if (measuring.y>woodsize2/3) {
					TopStyle.fontSize--;
					TopStyle2.fontSize--;
				} else {
					measuredtop = measuring.x;
					measuredtopy = measuring.y;
					break;
				}
			}
			
			measuring = TopStyle.CalcSize (new GUIContent (toprightstring));
			measuredtopright = measuring.x;
				
			measuring = MiniStatsStyle4.CalcSize (new GUIContent (GameInfos.Languages [GameInfos.languageID] [2]));
			measureplay1 = measuring.x;
			
			measuring = MiniStatsStyle4.CalcSize (new GUIContent (GameInfos.Languages [GameInfos.languageID] [3]));
			measureplay2 = measuring.x;
		}
		
		// Each loop below shrinks a style from 50 until its text fits a box. Menu and pause labels
		// must fit pausebuttonsize wide and pausebuttonsize/2.3 high; the shop label is measured
		// with the menu's size.
		if (measurestats) {
			
			MiniMenuStyle.fontSize = 50;
			for (int i = 0; i <= 50; i++) {
				measuring = MiniMenuStyle.CalcSize (new GUIContent (GameInfos.Languages [GameInfos.languageID] [23]));
				if (measuring.x > pausebuttonsize || measuring.y > pausebuttonsize / 2.3f) {
					MiniMenuStyle.fontSize--;
				} else {
					MiniMenuStyleBlack.fontSize = MiniMenuStyle.fontSize;
					menuwidth = measuring.x;
					break;
				}
			}
			
			MiniPauseStyle.fontSize = 50;
			for (int i = 0; i <= 50; i++) {
				measuring = MiniPauseStyle.CalcSize (new GUIContent (GameInfos.Languages [GameInfos.languageID] [24]));
				if (measuring.x > pausebuttonsize || measuring.y > pausebuttonsize / 2.3f) {
					MiniPauseStyle.fontSize--;
				} else {
					pausewidth = measuring.x;
					
					measuring = MiniMenuStyle.CalcSize (new GUIContent (GameInfos.Languages [GameInfos.languageID] [25]));
					shopwidth = measuring.x;
					break;
				}
			}
			
			// Both tool counts end with one shared font size: whichever count measured wider gives
			// its size and width to the other.
			float menssi = 50f;
			MiniStatsStyle.fontSize = 50;
			for (int i = 0; i <= 50; i++) {
				measuring = MiniStatsStyle.CalcSize (new GUIContent (removeanimalscount.ToString()));
				if (measuring.x > statssize / 3 || measuring.y > statssize2 / 2) {
					MiniStatsStyle.fontSize--;
				} else {
					measuredstats1 = measuring.x;
					menssi = measuredstats1;
					break;
				}
			}
			
			measurestats = false;
			MiniStatsStyle2.fontSize = 50;
			for (int i = 0; i <= 50; i++) {
				measuring = MiniStatsStyle2.CalcSize (new GUIContent (removelinescount.ToString()));
				if (measuring.x > statssize / 3 || measuring.y > statssize2 / 2) {
					MiniStatsStyle2.fontSize--;
				} else {
					measuredstats2 = measuring.x;
					if (measuredstats2 < menssi) {
						measuredstats2 = measuredstats1;
						MiniStatsStyle2.fontSize = MiniStatsStyle.fontSize;
						menssi = measuredstats2;
					} else {
						measuredstats1 = measuredstats2;
						MiniStatsStyle.fontSize = MiniStatsStyle2.fontSize;
						menssi = measuredstats2;
					}
					break;
				}
			}
			
			MiniStatsStyle7.fontSize = 50;
			for (int i = 0; i <= 50; i++) {
				measuring = MiniStatsStyle7.CalcSize (new GUIContent (GameInfos.Languages [GameInfos.languageID] [0]));
				if (measuring.x > statssize / 1.9f || measuring.y > statssize2 / 2) {
					MiniStatsStyle7.fontSize--;
				} else {
					howtoplayY = measuring.y;
					break;
				}
			}
			
			// The coin count is fitted like the tool counts, and three sizes derive from it using
			// MiniStatsStyle4's previous size. With 30 fitted and the initial 16: style 4 becomes
			// 30 - 16/3 = 25, style 5 25 - 25/3 = 17, style 6 25 - 25/2 = 13; a second pass at 30
			// gives style 4 30 - 25/3 = 22.
			MiniStatsStyle3.fontSize = 50;
			for (int i = 0; i <= 50; i++) {
				measuring = MiniStatsStyle3.CalcSize (new GUIContent (coins.ToString()));
				if (measuring.x > statssize / 3 || measuring.y > statssize2 / 2) {
					MiniStatsStyle3.fontSize--;
				} else {
					measuredstats3 = measuring.x;
					MiniStatsStyle4.fontSize = MiniStatsStyle3.fontSize-MiniStatsStyle4.fontSize/3;
					MiniStatsStyle5.fontSize = MiniStatsStyle4.fontSize-MiniStatsStyle4.fontSize/3;
					MiniStatsStyle6.fontSize = MiniStatsStyle4.fontSize-MiniStatsStyle4.fontSize/2;
					break;
				}
			}
			
			gamemeasured = true;
			
		}
	}
	
	/// <summary>
	/// Parses a six-digit RRGGBB string into an opaque colour; a shorter string throws in Substring
	/// and a non-hex digit in byte.Parse.
	/// </summary>
	private Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r,g,b,255);
	}
	
	/// <summary>
	/// One board tile: X and Y are its cell (column 1 to 7, row 1 to 8 from the top), RealX and
	/// RealY its pixel position, and ButtonID the key the chain lists use.
	/// </summary>
	public class AnimalButton {
		public int X;
		public int Y;

		public float RealX;
		public float RealY;

		public int AnimalID;
		public string ButtonID = "0";
		public bool Selected;
		
		private float TargetY;
		public bool Animating;
		
		/// <summary>
		/// Places the tile directly in its cell, with cell 1 at the board origin plus padding: with
		/// blocksizewidth 136, column 3 lands 272 pixels right of column 1.
		/// </summary>
		public AnimalButton (string buttonid, int animalid, int plochax, int plochay) {
			X = plochax;
			Y = plochay;
			
			ButtonID = buttonid;
			AnimalID = animalid;
			
			RealX = blockpadding + startgamex + blocksizewidth * plochax - blocksizewidth;
			RealY = blockpaddingy + startgamey + blocksizeheight * plochay - blocksizeheight;
		}

		/// <summary>
		/// Spawns a refill tile two rows above the board's first row; with animate it falls to its
		/// cell, and without it TargetY stays unset and the tile remains at that height.
		/// </summary>
		public AnimalButton (string buttonid, int animalid, int plochax, int plochay, bool animate) {
			X = plochax;
			Y = plochay;
			
			ButtonID = buttonid;
			AnimalID = animalid;
			
			RealX = blockpadding + startgamex + blocksizewidth * plochax - blocksizewidth;
			RealY = blockpaddingy + startgamey - blocksizeheight*2;
			
			if (animate) {
				Animating = true;
				TargetY = blockpaddingy + startgamey + blocksizeheight * plochay - blocksizeheight;
			}
		}
		
		/// <summary>
		/// Moves the tile one row down logically at once; its pixel position follows through
		/// AnimateTick.
		/// </summary>
		public void MoveDown() {
			Y ++;
			TargetY = blockpaddingy + startgamey + blocksizeheight * Y - blocksizeheight;
			Animating = true;
		}
				
		/// <summary>
		/// Called on each repaint from OnGUI: moves down at 320 pixels per second and snaps onto
		/// TargetY once reached or passed. It never moves up; a target above the tile is snapped to
		/// at once.
		/// </summary>
		public void AnimateTick() {
			if (Animating) {
				if (RealY < TargetY) {
					RealY += 320*Time.deltaTime;
				} else {
					RealY = TargetY;
					Animating = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Linear search by ButtonID; returns null when no tile has that ID.
	/// </summary>
	public AnimalButton GetAnimalButtonFromString(string animalbuttonid) {
		AnimalButton returncontent = null;
		for (int i = 0; i < AnimalButtons.Count; i++) {
			if (AnimalButtons[i].ButtonID == animalbuttonid) {
				returncontent = AnimalButtons[i];
				break;
			}
		}
		return returncontent;
	}
	
	/// <summary>
	/// Returns the first tile recorded at the cell, or null for an empty cell; the collapse in
	/// OnGUI relies on null to find gaps.
	/// </summary>
	public AnimalButton GetAnimalButtonFromXY(int x, int y) {
		AnimalButton returncontent = null;
		for (int i = 0; i < AnimalButtons.Count; i++) {
			if (AnimalButtons[i].X == x && AnimalButtons[i].Y == y) {
				returncontent = AnimalButtons[i];
				break;
			}
		}
		return returncontent;
	}
	
	/// <summary>
	/// A tile may join the chain only if it shows the chain's animal and touches LastOKButton's
	/// tile. Orthogonal steps pass until the chain turns diagonal; only the second tile can start a
	/// diagonal chain, which sets lenkriz, after which only diagonal steps pass. Example: from
	/// (3,4), a second tile at (4,5) makes the chain diagonal, so (5,6) is then accepted and (5,5)
	/// rejected.
	/// </summary>
	public bool IsAnimalButtonOK(string animalbuttonid) {
		AnimalButton lastok = GetAnimalButtonFromString(LastOKButton);
		bool returncontent = false;
		
		AnimalButton checkingok = GetAnimalButtonFromString(animalbuttonid);
		if (checkingok.AnimalID == checkinganimalid) {
			if (!lenkriz) {
				if (checkingok.X == lastok.X+1 || checkingok.X == lastok.X-1) {
					if (checkingok.Y == lastok.Y) {
						returncontent = true;
					}
				} else if (checkingok.Y == lastok.Y+1 || checkingok.Y == lastok.Y-1) {
					if (checkingok.X == lastok.X) {
						returncontent = true;
					}
				}
				
				if (SelectedButtons.Count == 1) {
					if (checkingok.X == lastok.X+1 && checkingok.Y == lastok.Y-1) {
						lenkriz = true;
						returncontent = true;
					}else if (checkingok.X == lastok.X-1 && checkingok.Y == lastok.Y+1) {
						lenkriz = true;
						returncontent = true;
					}else if (checkingok.X == lastok.X-1 && checkingok.Y == lastok.Y-1) {
						lenkriz = true;
						returncontent = true;
					}else if (checkingok.X == lastok.X+1 && checkingok.Y == lastok.Y+1) {
						lenkriz = true;
						returncontent = true;
					}
				}
			}else{
				if (checkingok.X == lastok.X+1 && checkingok.Y == lastok.Y-1) {
					returncontent = true;
				}else if (checkingok.X == lastok.X-1 && checkingok.Y == lastok.Y+1) {
					returncontent = true;
				}else if (checkingok.X == lastok.X-1 && checkingok.Y == lastok.Y-1) {
					returncontent = true;
				}else if (checkingok.X == lastok.X+1 && checkingok.Y == lastok.Y+1) {
					returncontent = true;
				}
			}
		}
		return returncontent;
	}
	
	/// <summary>
	/// Fills all 56 cells row by row with random ids from the current range; ButtonIDs start at 0
	/// and addbuttonid keeps counting for refills, so IDs stay unique.
	/// </summary>
	void GenerateNewGame () {
		int randomvalue = UnityEngine.Random.Range(gamerandommin, gamerandommax);
		for (int i = 1; i<=gameplochaY; i++) {
			for (int j = 1; j<=gameplochaX; j++) {
				AnimalButtons.Add (new AnimalButton (addbuttonid.ToString(), randomvalue, j, i));
				randomvalue = UnityEngine.Random.Range(gamerandommin, gamerandommax);
				addbuttonid++;
			}
		}
	}
	
	private int addbuttonid;
	
	/// <summary>
	/// Derives the whole layout from the screen size, with several integer divisions. For 1080 by
	/// 1920: buttonssize 135 capped to 116, woodpadding 21, statssize about 296.6 and statssize2
	/// about 164.8, gamewidth 996, gameheight about 1296.4, giving tiles of about 136.3 by 151.5
	/// pixels.
	/// </summary>
	public void ReloadSizes() {

		buttonssize = Screen.width / 8;
		if (buttonssize > 116) {
			buttonssize = 116;
		}

		woodsize = (Screen.height / 2);
		woodsizeheight = woodsize/5.1f;

		morebuttonsize = Screen.width/4;
		if (morebuttonsize > 308) {
			morebuttonsize = 308;
		}

		morebuttonheight = morebuttonsize/2.75f;

		woodpadding = Screen.width/50;
		
		woodsize2 = (Screen.height / 10);
		statssize = (Screen.width-woodpadding*2)/(3.5f);
		statssize2 = (statssize/1.8f);
		pausebuttonsize = (morebuttonheight/1.2f);
		
		gamewidth = Screen.width - woodpadding *4;
		gameheight = Screen.height - woodsizeheight*2 - statssize2*1.5f;
		
		combostartsize = gamewidth / 5;
		bubblestartsize = gamewidth / 5;
			
		startgamex = Screen.width/2-gamewidth/2;
		startgamey = Screen.height/2-gameheight/2-woodsizeheight/2;
		
		blockpadding = woodpadding;
		blockpaddingy = woodpadding*2;
		// Tiles fill the board minus woodpadding at each side horizontally and twice that at top
		// and bottom, matching the offsets AnimalButton adds.
		blocksizewidth = (gamewidth-woodpadding*2)/gameplochaX;
		blocksizeheight = (gameheight-(woodpadding*4))/gameplochaY;
	}

	/// <summary>
	/// OnGUI runs several times per frame for layout, repaint and input events, so per-frame steps
	/// such as animation are limited to Repaint events.
	/// </summary>
	private void OnGUI() {
		
		if (gamemeasured) {
			
			// Collapse pass: each affected column is scanned from the bottom up; after the first
			// gap every tile above moves down one row, and each cell from the gap upward counts as
			// emptied. A column gets new tiles in rows 1 to snizeno only in a pass that moved
			// nothing. Example: tiles in rows 1 to 4 with a gap at 5 all shift down; the next pass
			// finds only row 1 empty and adds one tile there.
			if (preformmovedown) {
				movedetected = false;
				int snizeno;
				
				foreach (int ovplyvnenyX in OvplyvneneX) {
					snizeno = 0;
					
					int posledniY = 1;
					bool animoval = false;
					
					for (int y = gameplochaY; y >= 1; y--) {
						if (animoval) {
							checkingmovement = GetAnimalButtonFromXY(ovplyvnenyX, y);
							if (checkingmovement != null) {
								movedetected = true;
								checkingmovement.MoveDown();
								posledniY++;
							}
						}
						
						checkingmovement = GetAnimalButtonFromXY(ovplyvnenyX, y);
						if (checkingmovement == null) {
							snizeno ++;
							animoval = true;
						}
					}
					// movedetected is shared by all columns in the pass, so a column is refilled
					// only while no earlier column in the same pass has moved; later passes catch
					// up.
					if (snizeno != 0 && !movedetected) {
						for (int odzhora = snizeno; odzhora >= 1; odzhora--) {
							addbuttonid++;
							AnimalButtons.Add(new AnimalButton(addbuttonid.ToString(), UnityEngine.Random.Range(gamerandommin, gamerandommax), ovplyvnenyX, odzhora, true));
						}
					}
				}
				
				// A pass without movement ends the collapse and restarts the coin animation step.
				if (!movedetected) {
					preformmovedown = false;
					OvplyvneneX.Clear();
					opravastep = 1;
				}
			}
			
			// Advancing only on Repaint keeps the coin animation at one step per rendered frame.
			if (opravujem && Event.current.type == EventType.Repaint) {
				opravastep += 0.825f*Time.deltaTime;
			}
			
			// Background layers in order: fixed sky, the oversized layer rotated by skyrotating,
			// the ship layer offset by the ship position, then both water strips; the second
			// RotateAroundPivot undoes the first so later drawing is unrotated.
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), GameTextures[11]);
			
			GUI.BeginGroup(new Rect(-Screen.width/5f, -300, backgroundwidth, backgroundheight));
				GUIUtility.RotateAroundPivot(skyrotating, new Vector2(backgroundwidth*0.5f, backgroundheight*0.5f));
				GUI.DrawTexture(new Rect(0,0,backgroundwidth, backgroundheight), GameTextures[13]);
				GUIUtility.RotateAroundPivot(-skyrotating, new Vector2(backgroundwidth*0.5f, backgroundheight*0.5f));
			GUI.EndGroup();
				
			GUI.DrawTexture(new Rect(shipxpos.x, shipYpos.y, Screen.width, Screen.height), GameTextures[14]);
			
			GUI.DrawTexture(new Rect(waterposition2, Screen.height-Screen.height/6, Screen.width, Screen.height/6), GameTextures[12]);
			GUI.DrawTexture(new Rect(waterposition, Screen.height-Screen.height/6, Screen.width, Screen.height/6), GameTextures[12]);
			
			
			// Top bar, sound toggle and board frame are hidden while the how-to-play or shop
			// overlay is open.
			if (!GameInfos.HowToPlayVisible && !GameInfos.ShopVisible) {
			
			GUI.DrawTexture(new Rect(-woodpadding,woodpadding, Screen.width-woodpadding-buttonssize,woodsizeheight), GameTextures[6]);
			
			if (soundenabled) {
				if (GUI.Button (new Rect(Screen.width-buttonssize-10,10, buttonssize,buttonssize), string.Empty, SoundStyle)) {
					clickplay();
					PlayerPrefs.SetInt("Sound", 0);
					soundenabled = false;
					Camera.main.GetComponent<AudioSource>().volume = 0;
				}
			} else {
				if (GUI.Button (new Rect(Screen.width-buttonssize-10,10, buttonssize,buttonssize), string.Empty, SoundStyle2)) {
					clickplay();
					soundenabled = true;
					PlayerPrefs.SetInt("Sound", 1);
					Camera.main.GetComponent<AudioSource>().volume = 1;
				}
			}
			GUI.DrawTexture(new Rect(startgamex,startgamey, gamewidth,gameheight), GameTextures[10]);
			
			}
			
			if (!GameInfos.HowToPlayVisible && !GameInfos.ShopVisible) {
			
			// Per tile: advance its fall, draw the tool or selection highlight, then draw the tile
			// shifted by the shake offset. The button's click result is ignored; selection uses
			// the rectangle test below at the unshaken position.
			foreach (AnimalButton button in AnimalButtons) {
				if (Event.current.type == EventType.Repaint) {
					button.AnimateTick();
				}
				
				// An armed tool highlights every tile it would remove once a first tile is
				// touched; before that its target is -1 and nothing matches.
				if (removeanimalsclicked) {
					if (removeanimalsID == button.AnimalID) {
						GUI.DrawTexture(new Rect(button.RealX, button.RealY, blocksizewidth, blocksizeheight), RemovingTexture);
					}
				}else if (removelineclicked) {
					if (removelineindex == button.Y) {
						GUI.DrawTexture(new Rect(button.RealX, button.RealY, blocksizewidth, blocksizeheight), RemovingTexture);
					}
				} else if (button.Selected) {
					GUI.DrawTexture(new Rect(button.RealX, button.RealY, blocksizewidth, blocksizeheight), SelectionTexture);
				}
				
				if (GUI.Button(new Rect(button.RealX, button.RealY+buzzingoffset, blocksizewidth, blocksizeheight), new GUIContent(string.Empty, button.ButtonID), AnimalStyles[button.AnimalID])) {}
				
				// Touching the board cuts the coin animation short, so the selection code below
				// runs in the same event.
				if (mousedown && opravujem) {
					opravujem = false;
					BonusShow.Clear();
				}
				
				if (mousedown && !opravujem) {
					//Vektory pro kontrolu tapnutí v jakékoliv části tlačítka
					layerSelectPos = new Rect(button.RealX, button.RealY, blocksizewidth, blocksizeheight);
					curEvent = Event.current;
					
					// This test runs on every GUI event while the button is held, so dragging
					// across tiles adds each qualifying one. Pausing stops selection.
					if (layerSelectPos.Contains(curEvent.mousePosition) && !GameInfos.GamePaused) {
						// The first tile fixes the chain's animal and, with a tool armed, the
						// tool's target; it also queues a click sound for the next ScriptUpdating
						// tick.
						if (SelectedButtons.Count == 0) {
							playclick = true;
							
							//Kdyz hraju a mam zvoleno ze budu odstranovat hoci co (ale neodstranovam), tak tady nastavim barvu
							
							if (removeanimalsclicked) {
								if (removeanimalsID == -1) {
									removeanimalsID = button.AnimalID;
								}
							}
							
							if (removelineclicked) {
								if (removelineindex == -1) {
									removelineindex = button.Y;
								}
							}
							
							SelectedButtons.Add(button.ButtonID);
							checkinganimalid = GetAnimalButtonFromString(button.ButtonID).AnimalID;
							LastOKButton = button.ButtonID;
							button.Selected = true;
						} else if (!removeanimalsclicked && !removelineclicked && !SelectedButtons.Contains(button.ButtonID)) {
							if (IsAnimalButtonOK(button.ButtonID)) {
							LastOKButton = button.ButtonID;
							SelectedButtons.Add(button.ButtonID);
							button.Selected = true;

							// Input.mousePosition counts y from the bottom, so it is flipped into
							// GUI coordinates for the bubble.
							bubblex = Input.mousePosition.x-(blocksizewidth/2);
							bubbley = Screen.height-Input.mousePosition.y;
							}
						}
					}
				}
			}
			
			}
			
			// Removed tiles become coins that drift 5 pixels per step right and down while
			// shrinking by 1/opravastep: at step 2 each is 10 pixels from its tile corner and half
			// a tile in size.
			if (opravujem) {
				if (opravastep < 3) {
					if (BonusShow.Count>0) {
						foreach (Rect element in BonusShow) {
							GUI.DrawTexture (new Rect (element.x + opravastep * 5, element.y + opravastep * 5, blocksizewidth / opravastep, blocksizeheight / opravastep), CoinTexture);
						}
					}
				} else {
					opravujem = false;
					BonusShow.Clear();
				}
			}
			
			GUI.DrawTexture(new Rect(-70, Screen.height-woodsize2+(woodsize2/4), Screen.width+140, woodsize2), GameTextures[6]);
			
			if (!GameInfos.HowToPlayVisible && !GameInfos.ShopVisible) {
			
			GUI.DrawTexture(new Rect(Screen.width/2-statssize/2-statssize,Screen.height-statssize*1.15f, statssize, statssize2), GameTextures[0]);
			
			// With uses left, a press arms this tool, disarms the other and clears its target to
			// -1; with none left it opens the shop. Pressing the armed button disarms both.
			if (!removeanimalsclicked) {
				if (GUI.Button (new Rect(Screen.width/2-statssize/2,Screen.height-statssize*1.15f, statssize, statssize2), string.Empty, RemoveAnimalsStyle)) {
					PlayEffects(3);
					if (removeanimalscount>0) {
						removeanimalsclicked = true;
						removelineclicked = false;
						removeanimalsID = -1;
					} else {
						GameInfos.ShopVisible = true;
					}
				}
			} else {
				if (GUI.Button (new Rect(Screen.width/2-statssize/2,Screen.height-statssize*1.15f, statssize, statssize2), string.Empty, RemoveAnimalsStyle2)) {
					removeanimalsclicked = false;
					removelineclicked = false;
				}
			}
			
			if (!removelineclicked) {
				if (GUI.Button (new Rect(Screen.width/2-statssize/2+statssize,Screen.height-statssize*1.15f, statssize, statssize2), string.Empty, RemoveLineStyle)) {
					PlayEffects(3);
					if (removelinescount>0) {
						removeanimalsclicked = false;
						removelineclicked = true;
						removelineindex = -1;
					} else {
						GameInfos.ShopVisible = true;
					}
				}
			} else {
				if (GUI.Button (new Rect(Screen.width/2-statssize/2+statssize,Screen.height-statssize*1.15f, statssize, statssize2), string.Empty, RemoveLineStyle2)) {
					removeanimalsclicked = false;
					removelineclicked = false;
				}
			}
			
			// Counts are centred using the widths measured in ScriptUpdating.
			GUI.Label(new Rect(Screen.width/2-measuredstats1/2+statssize/5,Screen.height-statssize*0.83f, statssize, statssize2), removeanimalscount.ToString(), MiniStatsStyle);
			GUI.Label(new Rect(Screen.width/2-measuredstats2/2+statssize/3.4f+statssize,Screen.height-statssize*0.83f, statssize, statssize2), removelinescount.ToString(), MiniStatsStyle2);
			
			GUI.Label(new Rect(Screen.width/2-measuredstats3/2+statssize/5.4f-statssize,Screen.height-statssize*0.83f, statssize, statssize2), coins.ToString(), MiniStatsStyle3);
			
			GUI.Label(new Rect(Screen.width/2-measuredstats2/2+statssize/3.4f+statssize,Screen.height-statssize*1.1f, statssize, statssize2), GameInfos.Languages[GameInfos.languageID][26], MiniMenuStyleBlack);
			GUI.Label(new Rect(Screen.width/2-measuredstats2/2+statssize/3.4f+statssize,Screen.height-statssize*1.0f, statssize, statssize2), GameInfos.Languages[GameInfos.languageID][27], MiniMenuStyleBlack);
			
			
			GUI.Label(new Rect(Screen.width/2-measuredstats2/2+statssize/5,Screen.height-statssize*1.1f, statssize, statssize2), GameInfos.Languages[GameInfos.languageID][26], MiniMenuStyleBlack);
			GUI.Label(new Rect(Screen.width/2-measuredstats2/2+statssize/5,Screen.height-statssize*1.0f, statssize, statssize2), GameInfos.Languages[GameInfos.languageID][28], MiniMenuStyleBlack);
			
			GUI.Label(new Rect(Screen.width/2-measuredstats2/2+statssize/5-statssize,Screen.height-statssize*1.05f, statssize, statssize2), GameInfos.Languages[GameInfos.languageID][13], MiniMenuStyleBlack);
			
			// Each top label is drawn twice, first in TopStyle2 shifted down by woodpadding/3.5
			// and then in TopStyle, giving a shadow.
			GUI.Label(new Rect(woodpadding*3,woodpadding+measuredtopy+woodpadding/3.5f, statssize, statssize2), topscorestring, TopStyle2);
			GUI.Label(new Rect(woodpadding*3,woodpadding+measuredtopy, statssize, statssize2), topscorestring, TopStyle);
			
			// The right label's right edge sits two button widths from the screen edge, leaving
			// room for the sound button.
			GUI.Label(new Rect(Screen.width-buttonssize*2-measuredtopright,woodpadding+measuredtopy+woodpadding/3.5f, statssize, statssize2), toprightstring, TopStyle2);
			GUI.Label(new Rect(Screen.width-buttonssize*2-measuredtopright,woodpadding+measuredtopy, statssize, statssize2), toprightstring, TopStyle);
			
			}
			
			if (GUI.Button(new Rect(Screen.width-morebuttonsize-10,Screen.height-morebuttonheight*1.1f, morebuttonsize, morebuttonheight), string.Empty, HowToPlayStyle)) {
				clickplay();
				GameInfos.HowToPlayVisible = true;
				GameInfos.ShopVisible = false;
			}
			
			GUI.Label(new Rect(Screen.width-morebuttonsize-10+statssize/2.5f,Screen.height-morebuttonheight*0.95f, statssize, statssize2), GameInfos.Languages[GameInfos.languageID][0], MiniStatsStyle7);
			GUI.Label(new Rect(Screen.width-morebuttonsize-10+statssize/2.5f,Screen.height-morebuttonheight*0.55f, statssize, statssize2), GameInfos.Languages[GameInfos.languageID][3], MiniStatsStyle7);
			
			if (GUI.Button (new Rect(woodpadding,Screen.height-pausebuttonsize*1.2f, pausebuttonsize,pausebuttonsize), string.Empty, MenuStyle)) {
				clickplay();
				StartCoroutine (MainScene (true));
			}
			
			// Pause toggles GameInfos.GamePaused, which stops the clocks and tile selection;
			// falling tiles and animations keep running.
			if (GUI.Button (new Rect(woodpadding*2+pausebuttonsize,Screen.height-pausebuttonsize*1.2f, pausebuttonsize,pausebuttonsize), string.Empty, PauseStyle)) {
				clickplay();
				if (GameInfos.GamePaused) {
					GameInfos.GamePaused= false;
				} else {
					GameInfos.GamePaused = true;
				}
			}
			
			if (GUI.Button (new Rect(woodpadding*3+pausebuttonsize*2,Screen.height-pausebuttonsize*1.2f, pausebuttonsize,pausebuttonsize), string.Empty, ShopStyle)) {
				clickplay();
				GameInfos.HowToPlayVisible= false;
				GameInfos.ShopVisible = true;
			}
			
			GUI.Label(new Rect(woodpadding+pausebuttonsize/2-menuwidth/2,Screen.height-pausebuttonsize*0.4f, pausebuttonsize, pausebuttonsize), GameInfos.Languages[GameInfos.languageID][23], MiniMenuStyle);
			
			// The label under the pause button changes text while paused.
			if (!GameInfos.GamePaused) {
				GUI.Label(new Rect(woodpadding+pausebuttonsize/2-pausewidth/2+pausebuttonsize+woodpadding,Screen.height-pausebuttonsize*0.4f, pausebuttonsize, pausebuttonsize), GameInfos.Languages[GameInfos.languageID][24], MiniMenuStyle);
			} else {
				GUI.Label(new Rect(woodpadding+pausebuttonsize/2-pausewidth/2+pausebuttonsize+woodpadding,Screen.height-pausebuttonsize*0.4f, pausebuttonsize, pausebuttonsize), GameInfos.Languages[GameInfos.languageID][29], MiniMenuStyle);
			}
			
			GUI.Label(new Rect(woodpadding+pausebuttonsize/2-shopwidth/2+pausebuttonsize*2+woodpadding*2,Screen.height-pausebuttonsize*0.4f, pausebuttonsize, pausebuttonsize), GameInfos.Languages[GameInfos.languageID][25], MiniMenuStyle);
						
			// While an overlay is open, GameInfos.VirtualOnGUI draws it inside this OnGUI call.
			if (GameInfos.HowToPlayVisible || GameInfos.ShopVisible) {
				GameInfos.VirtualOnGUI();
			}
		}

		// Combo badge and bubble are drawn last, over everything, with GUI.color carrying their
		// opacity; the previous colour is restored so later GUI drawing is unaffected.
		if (combovisible) {
			if (comboalpha > 0 && combosize > 0) {
				Color backup = GUI.color;
				GUI.color = new Color(1, 1, 1, comboalpha);
				GUI.DrawTexture(new Rect(Screen.width/2-combosize/2, Screen.height/2-combosize/2, combosize, combosize), Combotexture);
				GUI.Label(new Rect(Screen.width/2-combotextwidth/2, Screen.height/2-combotextheight/2+woodpadding/2, combotextwidth, combotextheight), "x" + combonumber, TopStyle);
				GUI.color = backup;
			}
		}

		if (bubblevisible) {
			Color backup2 = GUI.color;
			GUI.color = new Color(1, 1, 1, bubblealpha);
			GUI.DrawTexture(new Rect(bubblex, bubbley, bubblesize, bubblesize), Bubbletexture);
			GUI.color = backup2;
		}
	}
	
	/// <summary>
	/// Scratch fields reused by OnGUI and ScriptUpdating in place of locals.
	/// </summary>
	private bool movedetected;
	
	private AnimalButton checkingmovement;
	
	private Rect layerSelectPos;
	private Event curEvent;

	private bool combovisible;
	private int combostep;
	private int combonumber;
	
	private float combostartsize;
	private float combosize;

	private bool bubblevisible;
	private int bubblestep;
		
	private float bubblestartsize;
	private float bubblesize;
	private float bubblex;
	private float bubbley;
	
	private float combotextwidth;
	private float combotextheight;

	private int comboanim;

	private float comboalpha = 1;
	private float bubblealpha = 1;

	/// <summary>
	/// Holds the last CalcSize result; the fitting loops overwrite it in turn.
	/// </summary>
	private Vector2 measuring = new Vector2(0,0);

	private float howtoplayY;
}
