using UnityEngine;
using Xunit;

public class MenuAndFlowTests : Play
{
	[Fact]
	public void PlayLoadsTheStory()
	{
		Tool<MainMenu>().LevelSelection();
		Assert.Equal("SplashStory", Application.loadedLevelName);
	}
}
