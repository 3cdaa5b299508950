using UnityEngine;
using Xunit;

public class LaunchTests : GameTest {
	[Fact]
	public void FirstLaunchPlaysTheIntroAndGoGameStartsARound() {
		GameController game = Open();
		Assert.Equal("GoGame is not visible", Host.Click("GoGame"));
		Host.Wait(4);
		Assert.Equal("clicked GoGame", Host.Click("GoGame"));
		Assert.True(game.isStarted);
		Assert.Equal("11", Text("lifeText"));
	}
}
