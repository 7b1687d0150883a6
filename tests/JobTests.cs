using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, each on the start's scene and played through its commands.
/// </summary>
public class JobTests
{
	[Fact]
	public void LaunchShowsTheHomeScreen ()
	{
		Scene.Start ("CAT", "DOGS");
		Assert.Equal ("GameBootState", Scene.State);
		string show = Scene.Do ("show");
		Assert.Contains ("txtTap \"Tap to Play!\"", show);
		Assert.Contains ("btnStart", show);
	}

	[Fact]
	public void TapToPlayBeginsTheLevel ()
	{
		Scene.Start ("CAT", "DOGS");
		Scene.Play ();
		EngineLoop.Run (1f);
		Assert.Equal ("01", Scene.Label ("txtScore").text);
	}
}
