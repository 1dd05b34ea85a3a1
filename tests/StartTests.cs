/*
 * Starts from Initialize with paid preset to 1, then checks that one frame reaches Main Menu,
 * clears paid and sets 60 fps.
 */
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void StartSetsUnpaidAndFrameRateThenLoadsMainMenu() {
		Host.Reset(1);
		PlayerPrefs.SetInt("paid", 1);
		Levels.Start();
		Host.Frame();
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("paid"));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Empty(Host.Exceptions);
	}
}
