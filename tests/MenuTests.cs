using GFramework;
using RalraLia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void BootShowsProfileFiguresAndLeague()
	{
		Boot(gold: 120, diamond: 7, points: 60);
		string screen = mHost.Show();
		Assert.Contains("MainMenuTopBar/LeaguePoint: 60", screen);
		Assert.Contains("MainMenuTopBar/Gold: 120", screen);
		Assert.Contains("MainMenuTopBar/Diamond: 7", screen);
		Assert.Contains("LeagueName: League 2", screen);
		Assert.Equal("league1", Find<MainMenuMatchContent>("MainMenuMatchContent").mLeagueIconImage.sprite.name);
	}
}
