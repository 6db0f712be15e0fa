/*
 * Tests the option and help screens, each test first opening the option screen from the title. It
 * covers choosing the character, dragging the volume knobs, the rules text for each character, and
 * continuing a saved board from either screen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The option and help screens, opened from the title.
public class OptionTests : IDisposable
{
	readonly Game game = new Game();

	public OptionTests()
	{
		Game.Tap("configStart");
	}

	public void Dispose()
	{
		game.Dispose();
	}

	/// <summary>
	/// Channel 2 is the one the title starts its music on.
	/// </summary>
	static AudioSource Bgm()
	{
		return StartGame.aS[2].GetComponent<AudioSource>();
	}

	[Fact]
	public void CharacterIsChosenSavedAndUsedByTheNextGame()
	{
		Assert.True(Bgm().isPlaying);
		Game.Tap("chara0");
		Assert.Equal(0, StartGame.getMode);
		Assert.Contains(Host.Show(), line => line.StartsWith("sprite OptionUI_btn_chrfrm0_1 at " + (int)Game.PointOf("chara0").x + ","));
		// The choice is saved at once, so load brings back 0 over the 1 set here.
		StartGame.getMode = 1;
		Sys.load();
		Assert.Equal(0, StartGame.getMode);
		Game.Tap("curStart");
		Assert.False(Bgm().isPlaying);
		// With character 0 the number buttons lose the cat prefix n, and the number model replaces
		// the cat one.
		Assert.DoesNotContain("n", Game.SpriteOf("number0"));
		Assert.DoesNotContain(Host.Show(), line => line.StartsWith("model nchr"));
		Assert.Contains(Host.Show(), line => line.StartsWith("model chr"));
	}

	[Fact]
	public void VolumeKnobsFollowTheDrag()
	{
		Vector3 bar = Game.PointOf("soundMode0");
		// The knob follows the drag's end point: the bar's own point reads as 50 and 21 pixels
		// right of it as 75, which gives a music volume of 0.75.
		Host.Drag(bar.x, bar.y, bar.x + 21, bar.y);
		Assert.Equal(75, StartGame.soundMode);
		Assert.Contains(Host.Show(), line => line.StartsWith("sprite OptionUI_btn_volume at " + (int)(bar.x + 21) + "," + (int)bar.y));
		Assert.Equal(0.75f, Bgm().volume, 3);

		bar = Game.PointOf("seMode0");
		Host.Drag(bar.x + 21, bar.y, bar.x, bar.y);
		Assert.Equal(50, StartGame.seMode);
		Assert.Contains(Engine.sceneObjects, go => go.name == "SoundPlayer" && go.GetComponent<AudioSource>().volume == 0.5f && !go.GetComponent<AudioSource>().loop);
		StartGame.soundMode = StartGame.seMode = 0;
		Sys.load();
		Assert.Equal(75, StartGame.soundMode);
		Assert.Equal(50, StartGame.seMode);
	}

	static string Rules()
	{
		return Host.Show().First(line => line.Contains("マスに"));
	}

	[Fact]
	public void HelpTellsTheRulesInTheCharactersWords()
	{
		// The default character gives the cat wording; after choosing character 0, the same help
		// speaks of numbers.
		Game.Tap("helpStart");
		Assert.True(Bgm().isPlaying);
		Assert.Contains("ネコ", Rules());
		Assert.Contains("黒～白(９種)", Rules());
		Assert.Contains("匹", Rules());
		Assert.Null(Game.Find("loadStart"));
		Game.Tap("returnStart");
		Game.Tap("chara0");
		Game.Tap("helpStart");
		Assert.Contains("数字", Rules());
		Assert.Contains("１～９", Rules());
		Assert.Contains("つ", Rules());
		Game.Tap("curStart");
		Assert.Equal(1, StartGame.plays);
	}

	[Fact]
	public void ContinueFromOptionAndHelp()
	{
		Game.Tap("curStart");
		string board = Game.Board();
		foreach (string screen in new[] { "configStart", "helpStart" })
		{
			// The board saved when the game started comes back whether continue is tapped on the
			// option screen or the help screen.
			game.Restart();
			Game.Tap("configStart");
			if (screen == "helpStart") Game.Tap("helpStart");
			Game.Tap("loadStart");
			Assert.Equal(board, Game.Board());
		}
	}
}
