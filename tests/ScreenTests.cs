using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void PreloaderShowsTenSecondsThenLoadsTheTitle()
	{
		Scenes.First();
		Host.Frame();
		Assert.NotNull(Scenes.Find("PreloadingScreen(Clone)"));
		Host.Run(9.5f);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(1f);
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		Host.Frame();
		Assert.NotNull(Scenes.Find("PlayButton"));
		Assert.NotNull(Scenes.Find("General"));
		Assert.Empty(Host.Errors);
	}
}
