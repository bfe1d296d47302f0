/*
 * Drives the whole game through the Game harness, one player job per test. Each test clicks, drags
 * or runs script commands such as wait and key, then checks three things: what is drawn (Shows,
 * Items), what was written to Game.Output, and the stored prefs. Game, PlayerPrefs and GameInfos
 * are shared static state, so every test begins with Game.Start. A later Game.Start(keepSave:
 * true) checks what survives a restart.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played as the player plays it.</summary>
public class GameTests {

	[Fact]
	public void MenuGameAndEndScreenSpeakTheSystemLanguage(){
		// The locale string passed to Start picks both the art folder of the buttons and the
		// language of the labels.
		Game.Start("cs_CZ.UTF-8");
		Assert.True(Game.Shows("button", "Translated/CZ/PlayHD"));
		Assert.True(Game.Shows("label", "HRÁT"));
		// For de_DE the expected button art and label text are the English ones.
		Game.Start("de_DE.UTF-8");
		Assert.True(Game.Shows("button", "Translated/EN/PlayHD"));
		Assert.True(Game.Shows("label", "PLAY"));
		Game.Start("sk_SK.UTF-8");
		Assert.True(Game.Shows("label", "HRAŤ"));
		// The language from the last Start carries on into the level and its end screen.
		Game.StartLevel(1);
		Assert.True(Game.Shows("label", "Skóre: 0"));
		Game.Finish();
		Assert.True(Game.Shows("label", "LEVEL SPLNENÝ!"));
	}

	[Fact]
	public void SoundToggleIsKept(){
		Game.Start();
		Game.Click("MainScreen/sounds116");
		Assert.Equal(0, Camera.main.GetComponent<AudioSource>().volume);
		// After the restart the toggle is drawn in its off variant and the camera's AudioSource is
		// still at volume 0.
		Game.Start(keepSave: true);
		Assert.True(Game.Shows("button", "MainScreen/sounds0116"));
		Assert.Equal(0, Camera.main.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void HdToggleReloadsTheMenuWithSdArtAndIsKept(){
		Game.Start();
		Game.Click("MainScreen/settings116");
		Game.Click("MainScreen/HD1");
		// Splitting on the marker gives one more piece than it has occurrences, so 2 means the
		// main screen was loaded twice: once at start and again after the HD toggle.
		Assert.Equal(2, Game.Output.ToString().Split("scene 0 MainScreenScript").Length - 1);
		Assert.True(Game.Shows("texture", "MainScreen/logoSD"));
		Assert.True(Game.Shows("texture", "RotateBackgroundSD/1/Piece1"));
		Game.Start(keepSave: true);
		Assert.True(Game.Shows("texture", "MainScreen/logoSD"));
	}

	[Fact]
	public void LevelDrawerOpensLevelsShowsStarsAndClosesOnEscape(){
		Game.Start();
		PlayerPrefs.SetInt("Level1", 2);
		Game.Click("Translated/EN/PlayHD");
		// With Level1 rated 2, the drawer is expected to show 3 playable and 13 locked level
		// buttons and two rate1 star textures.
		Assert.Equal(3, Game.Items("button").Count(parts => parts[5] == "Other/level"));
		Assert.Equal(13, Game.Items("button").Count(parts => parts[5] == "Other/leveldisabled"));
		Assert.Equal(2, Game.Items("texture").Count(parts => parts[5] == "Other/rate1"));
		// The wait gives a load time to show up in Output, so a locked level is proven not to open
		// scene 3.
		Game.Click(Game.Items("button").First(parts => parts[5] == "Other/leveldisabled"));
		Game.Run("wait 1");
		Assert.DoesNotContain("scene 3", Game.Output.ToString());
		// The first Escape only closes the drawer and must not quit.
		Game.Run("key Escape");
		Game.Run("wait 1");
		Assert.True(Game.Shows("button", "Translated/EN/PlayHD"));
		Assert.DoesNotContain("quit", Game.Output.ToString());
		// Real time has to pass before the second Escape, which is then expected to quit from the
		// menu.
		Thread.Sleep(600);
		Game.Run("key Escape");
		Game.Run("wait 1");
		Assert.Contains("quit", Game.Output.ToString());
	}

	[Fact]
	public void LevelPlayedToTheEndScreen(){
		Game.Start();
		Game.StartLevel(1);
		Game.Finish();
		Assert.Contains("scene 1 EndSceneScript", Game.Output.ToString());
		Assert.True(Game.Shows("label", "LEVEL COMPLETED!"));
		Assert.Equal(3, Game.Pref("Level1"));
		// Integer division gives 560 / 30 = 18, and 18 × 3 = 54, so coins are 1054.
		Assert.Equal(1000 + 560 / 30 * 3, Game.Pref("coins"));
		Assert.Equal(0, Game.Pref("Level2"));
		Game.Click("Other/empty");
		Assert.True(Game.Shows("label", "Level: 2"));
		// A chain made during the fade after the target ends the level only once.
		Game.NoChains();
		Game.Animal(10, Game.Snake(40));
		Game.Animal(19, 1, 8, 2, 8, 3, 8);
		// Move only builds the script text, so this chain can be played after the snake chain has
		// already ended the level.
		string duringFade = Game.Move(1, 8, 2, 8, 3, 8);
		Game.Run(Game.Move(Game.Snake(40)));
		Game.Run(duringFade);
		Game.Run("wait 4");
		// 400 / 30 = 13 and 13 × 3 = 39, so coins reach 1093: exactly one more reward.
		Assert.Equal(1000 + 560 / 30 * 3 + 400 / 30 * 3, Game.Pref("coins"));
	}

	[Fact]
	public void HammerClearsOneAnimal(){
		Game.Start();
		Game.StartLevel(1);
		Game.NoChains();
		// The last argument pairs are x, y cells that get animal 19.
		Game.Animal(19, 1, 1, 4, 5, 7, 8);
		Game.Click("GameScreen/hammerHD");
		// One hammer drag on (4,5) is expected to leave no animal 19 on the board, score 30 and
		// use one hammer. The board is still refilled to 56 tiles.
		Game.Drag(4, 5);
		Assert.True(Game.Shows("label", "Score: 30"));
		Assert.Equal(4, Game.Pref("removeanimalscount"));
		Assert.True(Game.Shows("label", "4"));
		Assert.Equal(56, Game.Items("button").Count(parts => parts[5].StartsWith("Blocks/HD/")));
		Assert.DoesNotContain(Game.Items("button"), parts => parts[5] == "Blocks/HD/19");
	}

	[Fact]
	public void SawClearsOneRow(){
		Game.Start();
		Game.StartLevel(1);
		Game.NoChains();
		Game.Click("GameScreen/handsawHD");
		// The saw on row 6 scores 70 and uses one saw; the cleared row is refilled.
		Game.Drag(3, 6);
		Assert.True(Game.Shows("label", "Score: 70"));
		Assert.Equal(9, Game.Pref("removelinescount"));
		Assert.Equal(56, Game.Items("button").Count(parts => parts[5].StartsWith("Blocks/HD/")));
	}

	[Fact]
	public void ShopBuysPacksRefusesWhatItCannotPayAndGivesFreeCoins(){
		Game.Start();
		Game.StartLevel(1);
		// With no saws left, the wait lets the screen update so the next saw click opens the shop
		// instead of starting a drag.
		PlayerPrefs.SetInt("removelinescount", 0);
		Game.Run("wait 1");
		Game.Click("GameScreen/handsawHD");
		Assert.True(Game.Shows("label", "You have: 1000 coins"));
		Game.Click("GameScreen/handsawHD");
		Game.Click("GameScreen/hammerHD");
		Game.Click("GameScreen/hammerHD");
		Assert.Equal(200, Game.Pref("coins"));
		// This purchase is refused: coins stay at 200 and the counts stay at 5 and 15.
		Game.Click("GameScreen/hammerHD");
		Assert.Equal(200, Game.Pref("coins"));
		Assert.Equal(5, Game.Pref("removelinescount"));
		Assert.Equal(15, Game.Pref("removeanimalscount"));
		// The free coins come with an ad and add 100.
		Game.Click("GameScreen/coinsHD");
		Assert.Equal(300, Game.Pref("coins"));
		Assert.Contains("ad shown", Game.Output.ToString());
		Game.Click("CLOSE");
		// Closing the shop shows the new balance and the hammer count on the game screen.
		Assert.True(Game.Shows("label", "300"));
		Assert.True(Game.Shows("label", "15"));
	}

	[Fact]
	public void UnlimitedGameLevelsUpAndRefillsTheBoard(){
		Game.Start();
		Game.Click("Translated/EN/UnlimitedLevelsHD");
		Game.NoChains();
		Game.Animal(19, Game.Snake(40));
		Game.Drag(Game.Snake(40));
		Assert.True(Game.Shows("label", "Level: 2"));
		// After the level-up in unlimited mode the target is 800, and the board is refilled.
		Assert.Equal(800, GameInfos.MaxScore);
		Assert.Equal(56, Game.Items("button").Count(parts => parts[5].StartsWith("Blocks/HD/")));
	}

	/// <summary>
	/// Reads the on-screen clock as seconds. It takes the first label of the form "MM:SS", so
	/// "04:59" gives 4 × 60 + 59 = 299.
	/// </summary>
	static int Clock(){
		string[] clock = Game.Items("label").First(parts => parts[5].Length == 5 && parts[5][2] == ':');
		return int.Parse(clock[5].Substring(0, 2)) * 60 + int.Parse(clock[5].Substring(3));
	}

	[Fact]
	public void EndlessClockRunsAndTheBestScoreIsKept(){
		Game.Start();
		Game.Click("Translated/EN/EndlessGameHD");
		int started = Clock();
		Game.Run("wait 3");
		// In endless mode the clock counts up, one second per waited second.
		Assert.Equal(started + 3, Clock());
		Game.NoChains();
		Game.Animal(19, 1, 1, 2, 1, 3, 1);
		Game.Drag(1, 1, 2, 1, 3, 1);
		// The best endless score is saved as soon as the chain scores, not at the end of the game.
		Assert.Equal(30, Game.Pref("maxendless"));
		Game.Click("GameScreen/menuHD");
		Game.Start(keepSave: true);
		Assert.Equal(30, GameInfos.MaxEndless);
	}

	[Fact]
	public void TimedGameCountsDownToTheEndScreenWithTheScore(){
		Game.Start();
		Game.Click("Translated/EN/TimedModeHD");
		// Timed mode starts at 05:00, which is 300 seconds, and counts down.
		Assert.Equal(5 * 60, Clock());
		Game.Run("wait 1");
		Assert.Equal(5 * 60 - 1, Clock());
		Game.NoChains();
		Game.Animal(19, 1, 1, 2, 1, 3, 1);
		Game.Drag(1, 1, 2, 1, 3, 1);
		// Waiting out the remaining time moves to the end screen with the score kept. The end
		// screen shows a 1000 label and returns to the menu on Other/empty.
		Game.Run("wait 300");
		Assert.Contains("scene 1 EndSceneScript", Game.Output.ToString());
		Assert.True(Game.Shows("label", "Score: 30"));
		Assert.Equal(30, Game.Pref("maxtimed"));
		Assert.True(Game.Shows("label", "1000"));
		Assert.True(Game.Shows("texture", "Translated/EN/GameMenuHD"));
		Game.Click("Other/empty");
		Assert.True(Game.Shows("button", "Translated/EN/PlayHD"));
	}

	[Fact]
	public void EndScreenCountsTheGamesAndShowsTheBalance(){
		Game.Start();
		Game.StartLevel(1);
		Game.Finish();
		Assert.Equal(1, Game.Pref("games"));
		// Escape from the end screen leaves it so that level 1 can be started again. The games
		// counter rises once per finished level.
		Game.Run("key Escape");
		Game.Run("wait 1");
		Game.StartLevel(1);
		Game.Finish();
		Assert.Equal(2, Game.Pref("games"));
		Assert.True(Game.Shows("label", Game.Pref("coins").ToString()));
	}

	[Fact]
	public void PauseStopsTheClockAndTheBoard(){
		Game.Start();
		Game.Click("Translated/EN/EndlessGameHD");
		Game.Click("GameScreen/pauseHD");
		// While paused, the pause button's label reads PLAY, and drags change neither clock nor
		// score.
		Assert.True(Game.Shows("label", "PLAY"));
		int paused = Clock();
		Game.NoChains();
		Game.Animal(19, 1, 1, 2, 1, 3, 1);
		Game.Drag(1, 1, 2, 1, 3, 1);
		Assert.Equal(paused, Clock());
		Assert.True(Game.Shows("label", "Score: 0"));
		Game.Click("GameScreen/pauseHD");
		Assert.True(Game.Shows("label", "PAUSE"));
		// After resuming, the clock is expected exactly one second past its paused value.
		Assert.Equal(paused + 1, Clock());
	}

	[Fact]
	public void MenuButtonAndEscapeReturnToTheMenu(){
		Game.Start();
		Game.StartLevel(1);
		Game.Click("GameScreen/menuHD");
		// Leaving the game clears Game.Screen, and the menu comes back with its levels drawer
		// open.
		Assert.Null(Game.Screen);
		Assert.True(Game.Shows("label", "LEVELS"));
		Game.StartLevel(2);
		Assert.True(Game.Shows("label", "Level: 2"));
		Game.Run("key Escape");
		Game.Run("wait 1");
		Assert.Null(Game.Screen);
		Assert.True(Game.Shows("label", "LEVELS"));
	}

	[Fact]
	public void HowToPlayOpensAndClosesOnEachScreen(){
		Game.Start();
		// The help overlay hides what lies under it: the menu's play button, the level's tiles and
		// the end screen's label. CLOSE brings each one back.
		Game.Click("MainScreen/howtoplayhd");
		Assert.True(Game.Shows("label", "HOW TO PLAY"));
		Assert.False(Game.Shows("button", "Translated/EN/PlayHD"));
		Game.Click("CLOSE");
		Assert.True(Game.Shows("button", "Translated/EN/PlayHD"));
		Game.StartLevel(1);
		Game.Click("MainScreen/howtoplayhd");
		Assert.True(Game.Shows("label", "Drag across three or more of the same animal."));
		Assert.DoesNotContain(Game.Items("button"), parts => parts[5].StartsWith("Blocks/"));
		Game.Click("CLOSE");
		Assert.Contains(Game.Items("button"), parts => parts[5].StartsWith("Blocks/"));
		Game.Finish();
		Game.Click("MainScreen/howtoplayhd");
		Assert.False(Game.Shows("label", "LEVEL COMPLETED!"));
		Game.Click("CLOSE");
		Assert.True(Game.Shows("label", "LEVEL COMPLETED!"));
	}

	[Fact]
	public void LeaderboardSignsInFirstAndShowsTheKeptScoresNext(){
		Game.Start();
		PlayerPrefs.SetInt("maxtimed", 120);
		PlayerPrefs.SetInt("maxendless", 90);
		Game.Start(keepSave: true);
		Game.Click("Translated/EN/LeaderBoardHD");
		// The first leaderboard click only signs in. The second prints the kept endless and timed
		// bests, in that order.
		Assert.Contains("signed in", Game.Output.ToString());
		Assert.DoesNotContain("leaderboard", Game.Output.ToString());
		Game.Click("Translated/EN/LeaderBoardHD");
		Assert.Contains("leaderboard\nendless 90\ntimed 120\n", Game.Output.ToString());
	}

	[Fact]
	public void InviteAndMoreGamesOpenTheirAddresses(){
		Game.Start();
		Game.Click("MainScreen/invitefriendsHD");
		// Each button is expected to write its url line to Output.
		Assert.Contains("url http://games.example/ncmfb.php", Game.Output.ToString());
		Game.Click("MainScreen/moregamesHD");
		Assert.Contains("url https://play.google.com/store/apps/developer?id=games.example", Game.Output.ToString());
	}
}
