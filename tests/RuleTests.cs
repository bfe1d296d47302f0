/*
 * Checks the board rules under the job tests: which drags form a chain, the three-tile minimum,
 * how columns compact and refill, how finishing a level rates, pays and unlocks, and what a failed
 * ad does to the coin bonus. Most tests start through PlayLevelOne. Its NoChains call comes before
 * placing animals with Game.Animal.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, through the same play.</summary>
public class RuleTests {

	static void PlayLevelOne(){
		Game.Start();
		Game.StartLevel(1);
		Game.NoChains();
	}

	[Fact]
	public void ChainStepsAreOrthogonalOrAllDiagonalFromTheSecondTileAndOneAnimal(){
		PlayLevelOne();
		// The first drag turns from orthogonal to orthogonal and scores 30. The second stays
		// diagonal throughout and scores 60.
		Game.Animal(19, 1, 8, 2, 8, 2, 7);
		Game.Drag(1, 8, 2, 8, 2, 7);
		Assert.True(Game.Shows("label", "Score: 30"));
		Game.NoChains();
		Game.Animal(18, 4, 8, 5, 7, 6, 6);
		Game.Drag(4, 8, 5, 7, 6, 6);
		Assert.True(Game.Shows("label", "Score: 60"));
		Game.NoChains();
		// These three drags must each be refused. The third mixes orthogonal then diagonal, the
		// fourth diagonal then orthogonal, and the fifth ends on (3,5), which is not animal 15. So
		// the score stays 60 and the tiles stay put.
		Game.Animal(17, 1, 8, 2, 8, 3, 7);
		Game.Drag(1, 8, 2, 8, 3, 7);
		Game.Animal(16, 4, 8, 5, 7, 6, 7);
		Game.Drag(4, 8, 5, 7, 6, 7);
		Game.Animal(15, 1, 5, 2, 5);
		Game.Drag(1, 5, 2, 5, 3, 5);
		Assert.True(Game.Shows("label", "Score: 60"));
		Assert.Equal(17, Game.Tile(3, 7).AnimalID);
		Assert.Equal(16, Game.Tile(6, 7).AnimalID);
		Assert.Equal(15, Game.Tile(2, 5).AnimalID);
	}

	[Fact]
	public void ChainShorterThanThreeRemovesNothing(){
		PlayLevelOne();
		Game.Animal(19, 3, 3, 3, 4);
		GameScreenScript.AnimalButton first = Game.Tile(3, 3);
		Game.Drag(3, 3, 3, 4);
		// A two-tile drag keeps the very same tile object in place and clears its selection.
		Assert.Same(first, Game.Tile(3, 3));
		Assert.False(first.Selected);
		Assert.True(Game.Shows("label", "Score: 0"));
	}

	[Fact]
	public void CompactionMovesTilesDownAndRefillsTheColumn(){
		PlayLevelOne();
		Game.Animal(19, 3, 6, 3, 7, 3, 8);
		// Clearing rows 6 to 8 of column 3 should shift rows 1 to 5 down by three into rows 4 to
		// 8. New tiles then fill the top.
		int[] above = Enumerable.Range(1, 5).Select(y => Game.Tile(3, y).AnimalID).ToArray();
		Game.Drag(3, 6, 3, 7, 3, 8);
		Assert.Equal(above, Enumerable.Range(4, 5).Select(y => Game.Tile(3, y).AnimalID).ToArray());
		Assert.All(Enumerable.Range(1, 8), y => Assert.NotNull(Game.Tile(3, y)));
		Assert.Equal(56, Game.Items("button").Count(parts => parts[5].StartsWith("Blocks/HD/")));
	}

	/// <summary>
	/// Sleeps real time before a three-tile chain, so the rating sees the gap between moves.
	/// </summary>
	static void Move(int pause){
		Game.NoChains();
		Game.Animal(19, 1, 1, 2, 1, 3, 1);
		Thread.Sleep(pause);
		Game.Drag(1, 1, 2, 1, 3, 1);
	}

	/// <summary>
	/// Moves 6 s apart rate 3 stars even when the level takes longer than 8 s; a 9 s pause before
	/// a move rates 2, and the saved rating stays the higher.
	/// </summary>
	[Fact]
	public void EndGameKeepsTheHigherRatingPaysScoreTimesRatingAndUnlocksOnlyNewLevels(){
		Game.Start();
		// Level2 is preset to 2, so finishing level 1 must not overwrite an already open level.
		PlayerPrefs.SetInt("Level2", 2);
		PlayerPrefs.SetInt("Level16", 0);
		Game.StartLevel(1);
		Move(6000);
		Move(6000);
		Game.Finish();
		Assert.Equal(3, Game.Pref("Level1"));
		// 620 / 30 = 20, and 20 × 3 = 60, giving 1060 coins.
		Assert.Equal(1000 + 620 / 30 * 3, Game.Pref("coins"));
		Assert.Equal(2, Game.Pref("Level2"));
		Game.Run("key Escape");
		Game.Run("wait 1");
		Game.StartLevel(1);
		Move(9000);
		Game.Finish();
		Assert.Equal(3, Game.Pref("Level1"));
		// The replay rates 2 and pays 590 / 30 × 2 = 19 × 2 = 38, yet Level1 keeps its 3.
		Assert.Equal(1000 + 620 / 30 * 3 + 590 / 30 * 2, Game.Pref("coins"));
		Game.Run("key Escape");
		Game.Run("wait 1");
		Game.StartLevel(16);
		Game.Finish();
		Assert.True(Game.Shows("label", "LEVEL COMPLETED!"));
		// Finishing level 16 stores -100 under Level17 and offers no next-level button.
		Assert.Equal(-100, Game.Pref("Level17"));
		Assert.False(Game.Shows("button", "Other/empty"));
	}

	[Fact]
	public void FailedAdLeavesTheBonusUncounted(){
		PlayLevelOne();
		Game.Click("GameScreen/shopHD");
		GameInfos.CoinBonusRunning = true;
		GameInfos.CoinBonusCount = 3;
		// With a bonus running and a count of 3, a failed ad lowers the count to 2. Coins stay at
		// 1000 and the coin button stays shown.
		Game.Screen.onFailedToReceiveAd();
		Game.Run("wait 1");
		Assert.Equal(2, GameInfos.CoinBonusCount);
		Assert.True(Game.Shows("button", "GameScreen/coinsHD"));
		Assert.True(Game.Shows("label", "You have: 1000 coins"));
	}
}
