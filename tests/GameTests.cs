using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the game does, played through the start's own scene and command reading.
/// </summary>
public class GameTests {
	/// <summary>
	/// Collects everything the game prints for one test instance; Play empties it before each batch
	/// of commands.
	/// </summary>
	private readonly StringWriter output = new StringWriter();

	public GameTests() {
		// Redirected before Build so that what Start prints, such as the music line TitleScreen
		// checks, is captured too.
		Console.SetOut(this.output);
		Scene.Build();
	}

	/// <summary>
	/// Feeds typed lines to the start; gives what it printed meanwhile.
	/// </summary>
	private string Play(params string[] lines) {
		// Clearing the builder instead of swapping the writer keeps Console.Out on the same
		// writer, so the result holds only what these commands printed.
		this.output.GetStringBuilder().Clear();
		foreach (string line in lines) {
			Scene.Command(line);
		}
		return this.output.ToString();
	}

	private static string[] Plays(string printed) {
		// Keeps only the lines AudioSource.Play writes, in order; the trim drops carriage returns
		// and the indent of show output.
		return printed.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("play ")).ToArray();
	}

	private static string At(string name) {
		// Find no longer lists a destroyed object, so this throws for one; facts that expect an
		// object gone call GameObject.Find themselves and check for null.
		return GameObject.Find(name).transform.position.ToString();
	}

	private static string Velocity(string name) {
		return GameObject.Find(name).GetComponent<Rigidbody2D>().velocity.ToString();
	}

	private static float Alpha(string dialog) {
		return GameObject.Find(dialog).GetComponent<SpriteRenderer>().color.a;
	}

	private static int Progression() {
		return GameObject.Find("Master").GetComponent<MasterGlobal>().getProgression();
	}

	private static GreenPlayer Green() {
		return GameObject.Find("GreenPlayer").GetComponent<GreenPlayer>();
	}

	/// <summary>
	/// The timed door runs out with both players between the walls.
	/// </summary>
	private void FreeGreen() {
		Play("enter RedPlayer DoorTrigger", "frames 1801");
	}

	[Fact]
	public void TitleScreen() {
		// Only Start has run so far, so the music it begins is the sole output.
		Assert.Equal("play Ambler", this.output.ToString().Trim());
		// Frame releases held keys after each frame, so Return counts only in the first of these
		// 180 frames.
		Assert.Contains("MainCamera at (-40.75, 0.00, -10.00)", Play("key Return", "frames 180", "show MainCamera"));
		Assert.Contains("MainCamera at (0.00, 0.00, -10.00)", Play("frames 1", "show MainCamera"));
		Assert.Contains("MainCamera at (0.00, 0.00, -10.00)", Play("key Return", "frames 1", "show MainCamera"));
	}

	[Fact]
	public void MusicByAreaLeavesTheEffectsAlone() {
		// An axis keeps its value until set again, so Jump goes back to 0 to keep later frames
		// from seeing it held.
		Assert.Equal(new[] { "play Jump" }, Plays(Play("hit RedPlayer Ground", "axis Jump 1", "frames 1", "axis Jump 0")));
		// Nine enters give eight plays: the last enter of edgeCamMenuRight comes from the same
		// side as the one before it and starts no music.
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
		// Dropped once faded out, and a fade-out asked for with no dialog is not kept: at progression 3
		// the next dialog fades in; asking for it again does nothing.
		Play("frames 1", "enter RedPlayer TriggerText1", "enter RedPlayer Warp", "frames 60", "enter RedPlayer TriggerText1", "frames 10", "enter RedPlayer TriggerText1", "frames 10");
		// The third argument is the number of decimal places compared, which absorbs float
		// rounding from the fade steps.
		Assert.Equal(0.2f, Alpha("dialogRed1"), 3);
		Play("hit RedPlayer Boss", "frames 1");
		Assert.Equal(0f, Alpha("dialogRed1"));
		Assert.Equal(0.01f, Alpha("dialogRed2"), 3);
	}

	[Fact]
	public void WarpSpawnsTheBossOnce() {
		Play("at RedPlayer 30 4", "at MainCamera 50 0", "enter GreenPlayer Warp", "frames 60");
		Assert.Equal("(30.00, 4.00, 0.00)", At("RedPlayer"));
		Assert.Equal(1, Progression());
		// warp2 and warp3 carry only an Animator, so show prints its parameters, where warped is a
		// bool the scripts set.
		string printed = Play("enter RedPlayer Warp", "show warp2", "show warp3", "frames 59", "show warp2", "frames 1", "show warp2", "show warp3");
		// Splitting on a text gives one piece more than the number of times it occurs, hence the
		// minus one; the five show commands print five warped values in all.
		Assert.Equal(3, printed.Split("warped=True").Length - 1);
		Assert.Equal(2, printed.Split("warped=False").Length - 1);
		Assert.Equal(new[] { "play warpzone" }, Plays(printed));
		Assert.Equal("(0.00, 0.00, 0.00)", At("RedPlayer"));
		Assert.Equal("(0.00, 0.00, -10.00)", At("MainCamera"));
		Assert.Equal("(-1.00, 0.00, 0.00)", At("GreenPlayer"));
		Assert.Equal("(0.00, -2.20, 0.00)", At("Boss"));
		Assert.Equal(2, Progression());
		// The Boss is moved away first, so a second spawn would show up as a change in its
		// position.
		Play("at Boss 80 5", "enter RedPlayer Warp", "frames 60");
		Assert.Equal("(80.00, 5.00, 0.00)", At("Boss"));
		Assert.Equal(2, Progression());
	}

	[Fact]
	public void RedRunsAndJumpsOnTheGround() {
		// With Ground placed above Red, the same hit and Jump axis bring no jump sound, and the
		// velocity shows only the horizontal input.
		string printed = Play("at Ground 0 1", "hit RedPlayer Ground", "axis HorizontalPlayer1 -1", "axis Jump 1", "frames 1");
		Assert.Empty(Plays(printed));
		Assert.Equal("(-0.35, 0.00)", Velocity("RedPlayer"));
		printed = Play("at Ground 0 -1", "hit RedPlayer Ground", "frames 2", "show RedPlayer");
		Assert.Equal(new[] { "play Jump" }, Plays(printed));
		Assert.Contains("rotation (0.00, 180.00, 0.00, 0.00)", printed);
		Assert.Equal("(-7.00, 20.00)", Velocity("RedPlayer"));
		Play("part RedPlayer Ground", "axis HorizontalPlayer1 1", "frames 48");
		Assert.Equal("(9.80, 20.00)", Velocity("RedPlayer"));
		Play("frames 1");
		Assert.Equal("(5.07, 10.00)", Velocity("RedPlayer"));
	}

	[Fact]
	public void GreenWaitsThenTeleportsBehindRed() {
		// Fire1 is a button and counts for the next frame only, unlike the axis, which stays set.
		string printed = Play("hit GreenPlayer Ground", "axis HorizontalPlayer2 1", "button Fire1", "frames 1");
		Assert.Empty(Plays(printed));
		Assert.Equal("(0.00, 0.00)", Velocity("GreenPlayer"));
		Assert.Equal("(-1.00, 0.00, 0.00)", At("GreenPlayer"));
		FreeGreen();
		Play("frames 1");
		Assert.Equal("(7.00, 0.00)", Velocity("GreenPlayer"));
		printed = Play("at RedPlayer 3 0", "button Fire1", "frames 1", "show GreenPlayer");
		Assert.Equal(new[] { "play TP" }, Plays(printed));
		Assert.Contains("tp=True", printed);
		Assert.Equal("(2.00, 0.05, 0.00)", At("GreenPlayer"));
		Assert.Contains("tp=False", Play("frames 1", "show GreenPlayer"));
		Play("axis HorizontalPlayer1 -1", "frames 1", "button Fire1", "frames 1");
		Assert.Equal("(4.00, 0.05, 0.00)", At("GreenPlayer"));
	}

	[Fact]
	public void RedStandsOnGreenOnlyFromAbove() {
		RedPlayer red = GameObject.Find("RedPlayer").GetComponent<RedPlayer>();
		// at moves an object with no physics, and hit only delivers the collision messages, so
		// contact is whatever the commands say.
		Play("hit RedPlayer Ground", "frames 1", "at RedPlayer -1 1.5", "hit RedPlayer GreenPlayer");
		Assert.False(red.isOnTheOtherPlayer);
		Play("part RedPlayer Ground", "frames 1", "hit RedPlayer GreenPlayer");
		Assert.True(red.isOnTheOtherPlayer);
		Play("part RedPlayer GreenPlayer");
		Assert.False(red.isOnTheOtherPlayer);
		Assert.Equal(new[] { "play Jump" }, Plays(Play("hit RedPlayer GreenPlayer", "axis Jump 1", "frames 1")));
		Assert.Equal("(0.00, 20.00)", Velocity("RedPlayer"));
		// A hit from the side lets them pass through each other.
		Play("at RedPlayer 0 0", "hit RedPlayer GreenPlayer", "at RedPlayer -1 1.5", "hit RedPlayer GreenPlayer");
		Assert.False(red.isOnTheOtherPlayer);
	}

	[Fact]
	public void BordersChangeTheScreen() {
		Play("enter RedPlayer Border");
		Assert.Equal("(20.50, 0.00, -10.00)", At("MainCamera"));
		Assert.Equal("(11.25, 0.00, 0.00)", At("RedPlayer"));
		Assert.Equal("(-1.00, 0.00, 0.00)", At("GreenPlayer"));
		Play("enter GreenPlayer Border");
		Assert.Equal("(-1.50, 0.00, 0.00)", At("GreenPlayer"));
		Play("enter RedPlayer Border");
		Assert.Equal("(0.00, 0.00, -10.00)", At("MainCamera"));
		Assert.Equal("(9.25, 0.00, 0.00)", At("RedPlayer"));
		Play("at RedPlayer 0 0");
		FreeGreen();
		Play("at GreenPlayer 3 0", "enter RedPlayer Border");
		Assert.Equal("(0.00, 0.00, -10.00)", At("MainCamera"));
		Assert.Equal("(-1.00, 0.00, 0.00)", At("RedPlayer"));
		Play("at GreenPlayer 1 0", "enter RedPlayer Border");
		Assert.Equal("(20.50, 0.00, -10.00)", At("MainCamera"));
		Assert.Equal("(11.25, 0.00, 0.00)", At("GreenPlayer"));
	}

	[Fact]
	public void DeathSendsBackToTheRespawnPoint() {
		Assert.Equal(new[] { "play Respawn" }, Plays(Play("at RedPlayer 3 4", "enter RedPlayer TriggerDeath")));
		Assert.Equal("(0.00, 0.00, 0.00)", At("RedPlayer"));
		Play("enter RedPlayer Border", "at RedPlayer 15 3", "enter RedPlayer TriggerDeath", "enter GreenPlayer TriggerDeath");
		Assert.Equal("(11.25, 0.00, 0.00)", At("RedPlayer"));
		Assert.Equal("(11.25, 0.00, 0.00)", At("GreenPlayer"));
	}

	[Fact]
	public void SwitchPlatesOpenTheDoorWhenReleasedInTime() {
		// The Ground object entering Switch1 leaves the switch where it was; only the players'
		// enters below move it.
		Play("enter Ground Switch1");
		Assert.Equal("(0.00, 0.00, 0.00)", At("Switch1"));
		Play("enter RedPlayer Switch1", "enter GreenPlayer Switch2", "frames 1");
		Assert.Equal("(0.00, -0.10, 0.00)", At("Switch1"));
		Play("exit RedPlayer Switch1", "frames 180", "exit GreenPlayer Switch2", "frames 1");
		Assert.Equal("(0.00, 0.00, 0.00)", At("Switch1"));
		Assert.NotNull(GameObject.Find("door"));
		Play("enter RedPlayer Switch1", "enter GreenPlayer Switch2", "frames 1", "exit RedPlayer Switch1", "frames 100", "exit GreenPlayer Switch2", "frames 1");
		string printed = Play("show door", "show FondToDelete", "show binaire1", "show binaire2");
		// Find prints "is gone" for each missing name, so four occurrences mean the door and all
		// three objects shown after it were destroyed.
		Assert.Equal(4, printed.Split(" is gone").Length - 1);
	}

	[Fact]
	public void TimedDoorFreesGreen() {
		// credit carries only an Animator, so show prints its parameters; startCredit is an
		// animator bool.
		Assert.Contains("startCredit=False", Play("enter GreenPlayer DoorTrigger", "show credit"));
		Assert.Contains("startCredit=True", Play("enter RedPlayer DoorTrigger", "show credit"));
		// A second touch stops the count, and its dialog shows even during another dialog's fade-out.
		Play("enter RedPlayer TriggerText1", "frames 100", "enter RedPlayer TriggerText1", "frames 10");
		Assert.Contains("startCredit=False", Play("enter RedPlayer DoorTrigger", "frames 1801", "show credit"));
		Assert.Equal("(0.00, -26.00, 0.00)", At("credit"));
		Assert.Equal(1f, Alpha("dialogGreen2"));
		Assert.False(Green().getCanMove());
		Assert.Contains("startCredit=False", Play("enter RedPlayer DoorTrigger", "at RedPlayer 10 0", "frames 1801", "show credit"));
		Assert.True(Alpha("dialogGreen3") > 0);
		Assert.NotNull(GameObject.Find("CheckPlayer"));
		Assert.False(Green().getCanMove());
		Play("at RedPlayer 0 0", "frames 1");
		Assert.Null(GameObject.Find("CheckPlayer"));
		Assert.True(Green().getCanMove());
		Assert.True(Green().isFacingRight);
	}

	[Fact]
	public void BikiniThenTheEnding() {
		Play("enter RedPlayer TriggerText1", "enter RedPlayer Warp", "frames 60", "hit RedPlayer Boss", "frames 1");
		Assert.Equal(4, Progression());
		Assert.True(Alpha("dialogRed2") > 0);
		Assert.Equal(new[] { "play Pickup_object" }, Plays(Play("enter RedPlayer TriggerBikini", "enter RedPlayer TriggerBikini", "frames 1")));
		Assert.Null(GameObject.Find("bikini"));
		Assert.Equal(5, Progression());
		Assert.True(Alpha("dialogBikini") > 0);
		string printed = Play("hit RedPlayer Boss", "frames 300", "show Boss");
		// isBikini is a parameter of the Boss's Animator, printed by show.
		Assert.Contains("isBikini=True", printed);
		Assert.True(Alpha("dialogRed3") > 0);
		Assert.Empty(Plays(printed));
		printed = Play("frames 1", "show realcredits");
		Assert.Equal(new[] { "play Aurea Carmina" }, Plays(printed));
		Assert.Contains("creditFinal=True", printed);
		Assert.Equal("(106.00, 0.00, -10.00)", At("MainCamera"));
		Assert.Equal("(98.42, -2.39, 0.00)", At("RedPlayer"));
		Assert.Equal("(97.38, -2.43, 0.00)", At("GreenPlayer"));
		Assert.Equal("(99.89, -2.11, 0.00)", At("Boss"));
		Assert.Equal("(0.00, 180.00, 0.00, 0.00)", GameObject.Find("Boss").transform.rotation.ToString());
	}

	[Fact]
	public void NearestTaggedObject() {
		// The initializer sets the tag after the constructor has set Untagged; a new GameObject
		// joins the scene list, so Util sees it.
		new GameObject("far") { tag = "Pickup" }.transform.position = new Vector3(9, 0, 0);
		GameObject near = new GameObject("near") { tag = "Pickup" };
		near.transform.position = new Vector3(-2, 1, 0);
		Transform red = GameObject.Find("RedPlayer").transform;
		// Red stands at (0, 0), so near is at squared distance 4 + 1 = 5 and far at 81.
		Assert.Same(near, Util.GetNearestTaggedObject("Pickup", red));
		// No object carries this tag, so the result is null.
		Assert.Null(Util.GetNearestTaggedObject("Nobody", red));
	}
}
