/*
 * Tests the save file: the defaults when none exists, an encrypted round trip of every kept field,
 * continuing a board across a restart, and keeping the values when the file can't be read.
 */
using System;
using System.IO;
using Xunit;

// Save and continue: settings, counts and the board outlive the program.
public class SaveTests : IDisposable
{
	readonly Game game = new Game();

	public void Dispose()
	{
		game.Dispose();
	}

	static string Counts()
	{
		// Joins every saved field, so two states compare as one string.
		return string.Join(",", StartGame.clears, StartGame.plays, StartGame.helps, StartGame.getMode, StartGame.getModeMax,
			StartGame.inMode, StartGame.soundMode, StartGame.seMode, StartGame.helpMode, StartGame.winPoint, StartGame.mapJsonData);
	}

	static void SetCounts(int v, string map)
	{
		StartGame.clears = StartGame.plays = StartGame.helps = StartGame.getMode = StartGame.getModeMax = v;
		StartGame.inMode = StartGame.soundMode = StartGame.seMode = StartGame.helpMode = StartGame.winPoint = v;
		StartGame.mapJsonData = map;
	}

	[Fact]
	public void WithoutASaveTheDefaults()
	{
		File.Delete(Path.Combine(game.saveFolder, "save.txt"));
		SetCounts(7, "x");
		game.Restart();
		// Defaults: 10 tidies, character 1, both volumes at 25, and no saved board.
		Assert.Equal("0,0,10,1,2,1,25,25,1,0,", Counts());
	}

	[Fact]
	public void SaveIsEncryptedAndLoadsBackEveryField()
	{
		SetCounts(3, "[map]");
		StartGame.plays = 4;
		Sys.save();
		string text = File.ReadAllText(Path.Combine(game.saveFolder, "save.txt"));
		// Neither a field name nor the map text may appear in the file.
		Assert.DoesNotContain("clears", text);
		Assert.DoesNotContain("[map]", text);
		string saved = Counts();
		SetCounts(9, string.Empty);
		Sys.load();
		Assert.Equal(saved, Counts());
	}

	[Fact]
	public void ContinueBringsTheBoardBack()
	{
		Game.Tap("curStart");
		masuObject cell = Game.EmptyCell();
		Game.Mark(cell);
		Game.Tap("bottom_help");
		Game.Mark(cell);
		string board = Game.Board();
		string givens = Game.Numbers(true);
		string counts = Counts();

		game.Restart();
		Game.Tap("loadStart");
		Assert.Equal(board, Game.Board());
		Assert.Equal(counts, Counts());
		// Restarting the puzzle leaves only the given numbers, with every other cell at 0.
		Game.Tap("bottom_restart");
		Game.Tap("yes_bottom");
		Assert.Equal(givens, Game.Numbers(false));
	}

	[Fact]
	public void AnUnreadableSaveKeepsTheValues()
	{
		string path = Path.Combine(game.saveFolder, "save.txt");
		// Neither file loads: the values set before the restart stay, and the title still comes up
		// with its start button.
		foreach (string bad in new[] { "not base64 !", Convert.ToBase64String(new byte[64]) })
		{
			using (BinaryWriter w = new BinaryWriter(File.Create(path))) w.Write(bad);
			SetCounts(5, string.Empty);
			game.Restart();
			Assert.Equal("5,5,5,5,5,5,5,5,5,5,", Counts());
			Game.PointOf("curStart");
		}
	}
}
