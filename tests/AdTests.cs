/*
 * Checks the banner ad: each click adds one tidy, up to the cap of 20, and the count survives a
 * restart.
 */
using System;
using Xunit;

// The banner ad: a click gives one tidy, and it is saved.
public class AdTests : IDisposable
{
	readonly Game game = new Game();

	public void Dispose()
	{
		game.Dispose();
	}

	[Fact]
	public void AClickGivesOneTidy()
	{
		Game.Tap("curStart");
		Host.Ad();
		Assert.Equal(11, StartGame.helps);
		Assert.Equal("GameUI_base0_topnum_1", Game.SpriteOf("helpsObj0"));
		Assert.Equal("GameUI_base0_topnum_1", Game.SpriteOf("helpsObj1"));
		StartGame.helps = 20;
		Host.Ad();
		Assert.Equal(20, StartGame.helps);

		game.Restart();
		Assert.Equal(20, StartGame.helps);
		StartGame.helps = 12;
		Sys.save();
		// A click on the option screen also counts and is saved, so 12 becomes 13 after the
		// restart.
		Game.Tap("configStart");
		Host.Ad();
		game.Restart();
		Assert.Equal(13, StartGame.helps);
	}
}
