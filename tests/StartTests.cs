/*
 * Checks the title screen after a new Game: curStart and configStart are looked up, loadStart is
 * absent, and the title clip plays.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TitleComesUpWithItsButtonsAndBgm()
	{
		using (new Game())
		{
			Game.PointOf("curStart");
			Game.PointOf("configStart");
			Assert.Null(Game.Find("loadStart"));
			AudioSource bgm = StartGame.aS[2].GetComponent<AudioSource>();
			Assert.Equal("title", bgm.clip.name);
			Assert.True(bgm.isPlaying);
		}
	}
}
