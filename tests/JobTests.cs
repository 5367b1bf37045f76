using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, played through the start's own scene and command reading.
/// </summary>
public class JobTests {
	private readonly StringWriter output = new StringWriter();

	public JobTests() {
		Console.SetOut(this.output);
		Scene.Build();
	}

	/// <summary>
	/// Feeds typed lines to the start; gives what it printed meanwhile.
	/// </summary>
	private string Play(params string[] lines) {
		this.output.GetStringBuilder().Clear();
		foreach (string line in lines) {
			Scene.Command(line);
		}
		return this.output.ToString();
	}

	private static string[] Plays(string printed) {
		return printed.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("play ")).ToArray();
	}

	private static string At(string name) {
		return GameObject.Find(name).transform.position.ToString();
	}

	private static float Alpha(string dialog) {
		return GameObject.Find(dialog).GetComponent<SpriteRenderer>().color.a;
	}

	private static int Progression() {
		return GameObject.Find("Master").GetComponent<MasterGlobal>().getProgression();
	}

	[Fact]
	public void TitleScreen() {
		Assert.Equal("play Ambler", this.output.ToString().Trim());
		Assert.Contains("MainCamera at (-40.75, 0.00, -10.00)", Play("key Return", "frames 180", "show MainCamera"));
		Assert.Contains("MainCamera at (0.00, 0.00, -10.00)", Play("frames 1", "show MainCamera"));
		Assert.Contains("MainCamera at (0.00, 0.00, -10.00)", Play("key Return", "frames 1", "show MainCamera"));
	}

	[Fact]
	public void MusicByAreaLeavesTheEffectsAlone() {
		Assert.Equal(new[] { "play Jump" }, Plays(Play("hit RedPlayer Ground", "axis Jump 1", "frames 1", "axis Jump 0")));
		string printed = Play("at RedPlayer 1 0", "enter RedPlayer edgeCamLeftCastle", "at RedPlayer -1 0", "enter RedPlayer edgeCamLeftCastle",
			"enter RedPlayer edgeCamWall", "at RedPlayer 1 0", "enter RedPlayer edgeCamWall",
			"at RedPlayer -1 0", "enter RedPlayer edgeCamMenuLeft", "at RedPlayer 1 0", "enter RedPlayer edgeCamMenuLeft",
			"enter RedPlayer edgeCamMenuRight", "at RedPlayer -1 0", "enter RedPlayer edgeCamMenuRight", "enter RedPlayer edgeCamMenuRight");
		Assert.Equal(new[] { "play 8bit Dungeon Boss", "play Ambler", "play Video Dungeon Crawl", "play Ambler",
			"play Video Dungeon Crawl", "play Ambler", "play Video Dungeon Crawl", "play Ambler" }, Plays(printed));
	}

	[Fact]
	public void DialogsFadeInToFullAlphaAndOut() {
		Play("enter RedPlayer TriggerText1", "frames 300");
		Assert.Equal(1f, Alpha("dialogGreen1"));
		Play("enter RedPlayer TriggerText1", "frames 67");
		Assert.True(Alpha("dialogGreen1") <= 0);
		// Dropped once faded out: at progression 3 the next dialog fades in; asking for it again does nothing.
		Play("enter RedPlayer Warp", "frames 60", "enter RedPlayer TriggerText1", "frames 10", "enter RedPlayer TriggerText1", "frames 10");
		Assert.Equal(0.2f, Alpha("dialogRed1"), 3);
		Play("hit RedPlayer Boss", "frames 1");
		Assert.Equal(0f, Alpha("dialogRed1"));
		Assert.Equal(0.01f, Alpha("dialogRed2"), 3);
	}

	[Fact]
	public void WarpSpawnsTheBossOnce() {
		Play("at RedPlayer 30 4", "at MainCamera 50 0", "enter GreenPlayer Warp", "frames 60");
		Assert.Equal("(30.00, 4.00, 0.00)", At("RedPlayer"));
		string printed = Play("enter RedPlayer Warp", "show warp2", "show warp3", "frames 59", "show warp2", "frames 1", "show warp2", "show warp3");
		Assert.Equal(3, printed.Split("warped=True").Length - 1);
		Assert.Equal(2, printed.Split("warped=False").Length - 1);
		Assert.Equal(new[] { "play warpzone" }, Plays(printed));
		Assert.Equal("(0.00, 0.00, 0.00)", At("RedPlayer"));
		Assert.Equal("(0.00, 0.00, -10.00)", At("MainCamera"));
		Assert.Equal("(-1.00, 0.00, 0.00)", At("GreenPlayer"));
		Assert.Equal("(0.00, -2.20, 0.00)", At("Boss"));
		Assert.Equal(2, Progression());
		Play("at Boss 80 5", "enter RedPlayer Warp", "frames 60");
		Assert.Equal("(80.00, 5.00, 0.00)", At("Boss"));
		Assert.Equal(2, Progression());
	}
}
