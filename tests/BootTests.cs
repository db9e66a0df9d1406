using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void ANewPlayerStartsWithTheDefaults()
	{
		GameRun.Boot(GameRun.NewFolder());

		Assert.Equal(1000, GameEnvironment.Coins);
		Assert.Equal(10, GameEnvironment.Crystals);
		Assert.Equal(100, GameEnvironment.Energy);
		Assert.Equal(0, GameEnvironment.Rank);
		Assert.Equal("Ship 1", GameEnvironment.CurrentShip.name);
		Assert.Equal(HangarShipStatus.Equiped, GameEnvironment.HShipStatus[0]);
	}

	[Fact]
	public void TheMenuShowsTheSavedPlayerOnTheNextStart()
	{
		string folder = GameRun.NewFolder();
		GameRun.Boot(folder);
		MainMenu.Open();
		Assert.Contains("Coins 0001000\nCrystals 0000010\nEnergy 100\nRank 00\nShip Ship 1", MainMenu.Show());
		GameEnvironment.Coins = 1234;
		GameEnvironment.Crystals = 7;
		Application.Quit();

		GameRun.Boot(folder);
		MainMenu.Open();
		Engine.Step(5);
		Assert.Contains("Coins 0001234\nCrystals 0000007\nEnergy 100", MainMenu.Show());
	}
}
