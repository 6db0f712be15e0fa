/*
 * Unit tests for the game's helper classes, each run on a scene emptied by Engine.Reset. They
 * cover the fading text object, the name-keyed parts store, the timing sprite, the frame timer and
 * pattern animation, value and transform tweens, and the color and text helpers.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The helpers the game offers to other scripts, each in a scene of its own.
public class HelperTests
{
	public HelperTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void StringObjectFadesAndTakesItsText()
	{
		stringObject so = new GameObject("text").AddComponent<stringObject>();
		so.setObject("panel", so.transform);
		UILabel label = null;
		foreach (GameObject go in Engine.sceneObjects) label = go.GetComponent<UILabel>() ?? label;
		// A looping fade from 0 to 1 over 4 frames is full at frame 4 and back at 0.5 two frames
		// later; the text function runs once a frame.
		so.setFade(Sys.twMode.LOOP, 0f, 1f, 4);
		int frames = 0;
		so.setFunc(s => "frame " + ++frames);
		Host.Frames(4);
		Assert.Equal(1f, label.color.a, 3);
		Assert.Equal("frame 4", label.text);
		Host.Frames(2);
		Assert.Equal(0.5f, label.color.a, 3);
	}

	[Fact]
	public void PartsManagerKeepsOneOfEachName()
	{
		partsManager<string> parts = new partsManager<string>();
		parts.init();
		Assert.True(parts.add("a", "first"));
		Assert.False(parts.add("a", "second"));
		Assert.Equal("first", parts.get("a"));
		Assert.Null(parts.get("b"));
		Assert.True(parts.remove("a"));
		Assert.False(parts.remove("a"));
	}

	[Fact]
	public void SpriteCountsGameTimeAndFinishesOnceCounting()
	{
		GameObject go = new GameObject("sprite");
		sprite sp = go.AddComponent<sprite>();
		sp.obj = go;
		List<string> done = new List<string>();
		sp.finish((s, t) => done.Add(s + t), "early");
		Assert.Empty(done);
		Host.Frames(4);
		// Four Host frames make 0.2 seconds, 0.05 each; the first finish, with no time counted
		// yet, called nothing.
		Assert.Equal(0.2f, sp.totalTime, 3);
		sp.finish((s, t) => done.Add(s + " " + t.ToString("0.00")), "done");
		Assert.Equal(new[] { "done 0.20" }, done);
	}

	[Fact]
	public void TimerAndPatternAnimation()
	{
		Sys.timerData timer = new Sys.timerData();
		timer.set(3);
		string moves = string.Empty;
		for (int i = 0; i < 5; i++) moves += timer.move() ? "T" : "f";
		// A timer set to 3 fires on the fourth move and not on the fifth.
		Assert.Equal("fffTf", moves);

		List<Sys.patData> pats = new List<Sys.patData> { new Sys.patData { no = 1, time = 2 }, new Sys.patData { no = 5, time = 1 } };
		Sys.patAnime anime = new Sys.patAnime();
		anime.init(pats, Sys.twMode.LOOP);
		string seen = string.Empty;
		for (int i = 0; i < 5; i++)
		{
			anime.move();
			seen += anime.getPat();
		}
		// Pattern 1 shows for two moves and pattern 5 for one, and then the loop starts over: 1,
		// 1, 5, 1, 1.
		Assert.Equal("11511", seen);
		// In STOP mode the animation ends after its patterns and stays on the last one, 5.
		anime.init(pats, Sys.twMode.STOP);
		for (int i = 0; i < 5; i++) anime.move();
		Assert.False(anime.getStatus());
		Assert.Equal(5, anime.getPat());
	}

	[Fact]
	public void TweensReachTheirEnds()
	{
		Sys.twData tw = new Sys.twData();
		tw.set(Sys.twMode.LOOP, 0f, 1f, 2);
		for (int i = 0; i < 3; i++) tw.move();
		Assert.Equal(0.5f, tw.Pos, 3);
		tw.set(Sys.twMode.STOP, 0f, 1f, 2);
		tw.move();
		tw.move();
		// A STOP tween reaches 1 in two moves; the third move returns false and the value stays at
		// 1.
		Assert.False(tw.move());
		Assert.Equal(1f, tw.Pos, 3);

		Transform tr = new GameObject("moved").transform;
		Sys.tweenData[] td = { new Sys.tweenData { time = 2, endx = 10f, endy = 20f }, new Sys.tweenData { time = 2, endx = 4f, endy = 6f } };
		Sys.tweenProc proc = new Sys.tweenProc();
		proc.init(tr, "move", td, "loop");
		proc.start();
		for (int i = 0; i < 2; i++) proc.proc();
		Assert.Equal(new Vector2(10f, 20f), (Vector2)tr.localPosition);
		for (int i = 0; i < 3; i++) proc.proc();
		Assert.Equal(new Vector2(4f, 6f), (Vector2)tr.localPosition);
		proc.proc();
		proc.proc();
		Assert.True(proc.flag);
		// Seven procs in, the loop is heading back and stands halfway between (4,6) and (10,20),
		// at (7,13).
		Assert.Equal(new Vector2(7f, 13f), (Vector2)tr.localPosition);

		proc.init(tr, "scale", td, "one");
		proc.start();
		for (int i = 0; i < 6; i++) proc.proc();
		Assert.Equal(new Vector2(4f, 6f), (Vector2)tr.localScale);
		Assert.False(proc.flag);
	}

	[Fact]
	public void ColorAndTextFromResources()
	{
		// Each channel becomes two hex digits of its value times 255: 0.5 gives 127.5, written as
		// 7f.
		Assert.Equal("ff7f00", Sys.color2string(new Color(1f, 0.5f, 0f)));
		Assert.Equal("onetwothree", Sys.ReadTextData("helpertext"));
	}
}
