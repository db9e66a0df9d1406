/*
 * Boots fresh save folders and checks the starting player: wallet, rank, first ship with its nine
 * mod slots, core counts and the language taken from the system language; it then checks that
 * values changed in one run reach the menu after a second boot of the same folder.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void ANewPlayerStartsWithTheDefaults()
	{
		GameRun.Boot(GameRun.NewFolder(), SystemLanguage.Russian);

		Assert.Equal(1000, GameEnvironment.Coins);
		Assert.Equal(10, GameEnvironment.Crystals);
		Assert.Equal(100, GameEnvironment.Energy);
		Assert.Equal(0, GameEnvironment.Rank);
		Assert.Equal("Ship 1", GameEnvironment.CurrentShip.name);
		Assert.Equal(HangarShipStatus.Equiped, GameEnvironment.HShipStatus[0]);
		Assert.Equal("RAILGUN  2|RAILGUN 1|SHIELD 1|BLASTER 1|SHIELD+BLASTER|ARMOR|ARMOR+LASER|LASER 1|SHIELD 2",
			string.Join("|", System.Array.ConvertAll(GameEnvironment.ShipSlots, s => s.Mod.Name)));
		Assert.Equal(new[] { 0, 0, 1, 0 }, System.Array.ConvertAll(GameEnvironment.DataBase.CoreList, c => c.Count));
		Assert.Equal("ru", GameEnvironment.CurrentLng);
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
		// Nothing saves explicitly before quitting, so the second boot reads 1234 and 7 only if
		// quitting stores them; the menu pads coins and crystals to seven digits and rank to two.
		Application.Quit();

		GameRun.Boot(folder);
		MainMenu.Open();
		Engine.Step(5);
		Assert.Contains("Coins 0001234\nCrystals 0000007\nEnergy 100", MainMenu.Show());
	}
}
