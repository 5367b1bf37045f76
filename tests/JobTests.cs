using System;
using System.IO;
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

	[Fact]
	public void TitleScreen() {
		Assert.Equal("play Ambler", this.output.ToString().Trim());
		Assert.Contains("MainCamera at (-40.75, 0.00, -10.00)", Play("key Return", "frames 180", "show MainCamera"));
		Assert.Contains("MainCamera at (0.00, 0.00, -10.00)", Play("frames 1", "show MainCamera"));
		Assert.Contains("MainCamera at (0.00, 0.00, -10.00)", Play("key Return", "frames 1", "show MainCamera"));
	}
}
