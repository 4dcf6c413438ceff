/*
 * Checks that a fresh start passes the splash and reaches the menu, showing its QUIT entry.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashReachesTheMenu ()
	{
		Game.Start ();
		Game.RunTo ("Menu");
		Assert.Equal ("Menu", Application.loadedLevelName);
		Assert.NotNull (Object.FindObjectOfType<PageMenu> ());
		Assert.Contains (GUI.ScreenLines (), l => l.StartsWith ("QUIT @"));
	}
}
