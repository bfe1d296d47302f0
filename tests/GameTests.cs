using System.Threading;
using UnityEngine;
using Xunit;

public class GameTests {

	[Fact]
	public void LevelPlayedToTheEndScreen(){
		Game.Start();
		Game.StartLevel(1);
		Game.Finish();
		Assert.Contains("scene 1 EndSceneScript", Game.Output.ToString());
		Assert.True(Game.Shows("label", "LEVEL COMPLETED!"));
		Assert.Equal(3, Game.Pref("Level1"));
		Assert.Equal(1000 + 560 / 30 * 3, Game.Pref("coins"));
		Assert.Equal(0, Game.Pref("Level2"));
		Game.Click("Other/empty");
		Assert.True(Game.Shows("label", "Level: 2"));
	}
}
