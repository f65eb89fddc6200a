/*
 * Checks that league points place the profile into leagues by the configured thresholds and that
 * the change popup opens only when the league actually changes, then checks that the league config
 * lists leagues in order with reachable waves.
 */
using System.Collections.Generic;
using QuariRix.Config;
using RalraLia;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void LeagueIsPlacedByThresholdsAndChangePopupShowsOnlyOnChange()
	{
		Boot(points: 149);
		LeagueManager leagues = LeagueManager.instance;
		Assert.Equal(LeagueManager.eLeagueType.ELT_LEAGUE_2, leagues.CurrentLeague);
		// Rechecking with unchanged points keeps league 2, so no popup may be open.
		leagues.CheckLeaguePoint();
		Assert.Null(PopUpManager.instance.GetCurrentPopup());
		// At 500 points the league must become the master league, and that change must open the
		// change popup.
		Profile.mLeaguePoint = 500;
		leagues.CheckLeaguePoint();
		Assert.Equal(LeagueManager.eLeagueType.ELT_MASTER_LEAGUE, leagues.CurrentLeague);
		Assert.IsType<PopupChangeLeague>(PopUpManager.instance.GetCurrentPopup());
	}

	[Fact]
	public void ConfigGivesFiveAscendingLeaguesWhoseWavesExist()
	{
		Boot();
		ConfigManager config = ConfigManager.instance;
		List<LeagueInfo> leagues = config.configLeague.GetConfigLeagueInfos();
		Assert.Equal(5, leagues.Count);
		for (int i = 0; i < leagues.Count; i++)
		{
			Assert.Equal(i, leagues[i].ID);
			// Thresholds must strictly increase with ID; index 0 has nothing before it to compare.
			Assert.True(i == 0 || leagues[i].Point2Reach > leagues[i - 1].Point2Reach);
			Assert.NotEmpty(leagues[i].mMatchWaves);
			foreach (int[] match in leagues[i].mMatchWaves)
			{
				Assert.NotEmpty(match);
				foreach (int id in match)
				{
					Assert.NotEmpty(config.configWave.GetWave(id).wave);
					// InRange is inclusive, so enemy IDs 0 to 3 all pass.
					Assert.All(config.configWave.GetWave(id).wave, enemy => Assert.InRange(enemy.EnemyID, 0, 3));
				}
			}
		}
	}
}
