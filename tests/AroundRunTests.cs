/*
 * Drives the game through whole scenarios around a stage run: the boost shop before it, the
 * results window after it, and story dialogs during it. Most tests start through Stage, which
 * boots a new save folder, marks the tutorials done and places S_01EASY, and end the run with
 * Results (set the outcome, call the camera's GameOver) or Die (kill the ship, refuse the revive).
 * Time moves only through Engine.Step and Engine.RunSeconds, so each assertion checks state
 * between those steps. Buttons go through GameRun.Press, which first asserts that the button is
 * shown and interactable. Some tests quit and boot again from the same folder to check what was
 * saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

// Around a run: the boost shop before it, the results window after it, the story dialogs in it.
public class AroundRunTests
{
	/// <summary>
	/// Save folder of the game that Stage booted. Tests that quit and boot again reuse it to read
	/// back saved data, which relies on GameRun turning off parallel test runs.
	/// </summary>
	static string folder;

	static void Stage()
	{
		folder = GameRun.NewFolder();
		GameRun.Boot(folder);
		MainMenu.Open();
		// A player who has had the stage tutorials.
		foreach (TutorInfo t in GameEnvironment.DataBase.Tutorials) t.Done = t.Count;
		// StageRun.Place instantiates the camera slider, HUD and start point, which the helpers
		// below reach through CameraSlider.Instance and GameGUI.Instance.
		StageRun.Place("S_01EASY");
	}

	// The run ends as the game ends it: the camera's GameOver opens the results window.
	static UI_Wnd_FinalStat Results(bool win, int scores, int coins)
	{
		// Win and Lose are always set as opposites, so the window sees exactly one outcome.
		StageEnviroment.Win = win;
		StageEnviroment.Lose = !win;
		StageEnviroment.Scores = scores;
		StageEnviroment.Coins = coins;
		CameraSlider.Instance.GameOver(0);
		// Two frames let GameOver open the window; the static Instance is returned rather than
		// found by a search.
		Engine.Step(2);
		return UI_Wnd_FinalStat.Instance;
	}

	// A run lost as a player loses it: the finger is lifted, the ship dies and the revive is refused.
	static UI_Wnd_FinalStat Die(int scores, int coins)
	{
		StageEnviroment.Scores = scores;
		StageEnviroment.Coins = coins;
		// The press and release are two frames apart, so the game sees a held touch end.
		Engine.SetMouse(new Vector3(540, 960, 0), true);
		Engine.Step(2);
		Engine.SetMouse(new Vector3(540, 960, 0), false);
		// 1000 damage at the ship's own position; the Refuse press then asserts that the revive
		// offer is shown and interactable within one second.
		ShipContol.Instance.DoDamage(new DmgPar(1000, ShipContol.Instance.transform.position));
		Engine.RunSeconds(1);
		GameRun.Press(GameGUI.Instance.Revive, "Refuse");
		Engine.RunSeconds(4);
		return UI_Wnd_FinalStat.Instance;
	}

	/// <summary>
	/// Checks activeSelf, so a child whose own flag is on counts even under a hidden parent; a
	/// missing path makes Find return null and the .gameObject access throw.
	/// </summary>
	static bool On(Component window, string path)
	{
		return window.transform.Find(path).gameObject.activeSelf;
	}

	[Fact]
	public void TheBoostShopSellsWhatTheCoinsPayForAndOpensTheCoinShopForTheRest()
	{
		Stage();
		// With its price at zero, the magnet offer is expected to stay hidden.
		GameEnvironment.GetMarketInfo("S_01 CoinsMagnet").Coins = 0;
		int matches = GameEnvironment.MatchCount;
		float speed = CameraSlider.Instance.Speed;
		var shop = ((GameObject)Object.Instantiate(Resources.Load("GUI/Hyper Space"))).GetComponent<UI_HyperSpace>();
		// One frame runs the shop's setup; opening it stops time and pauses the game.
		Engine.Step();

		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameGUI.isPaused);
		Assert.Equal("300", shop.GreenPrice.text);
		Assert.Equal("350", shop.DistBoostPrice.text);
		Assert.False(On(shop, "Offers/Magnet"));
		Assert.Equal(1, shop.ShipPivot.transform.childCount);

		Engine.RunSeconds(2.1f);
		// Coins start at 1000: Green costs 300 and Distance 350, leaving 350, and the second
		// Distance press costs nothing more, since only one distance boost is counted.
		GameRun.Press(shop, "Offers/Green");
		GameRun.Press(shop, "Offers/Distance");
		GameRun.Press(shop, "Offers/Distance");
		Assert.Equal(1000 - 300 - 350, GameEnvironment.Coins);
		Assert.True(GameEnvironment.GreenBonus);
		Assert.Equal(1, StageEnviroment.DistanceBoostOnStage);
		Engine.Step();
		// The distance boost multiplies the camera speed by five and makes the ship invulnerable.
		Assert.Equal(speed * 5, CameraSlider.Instance.Speed);
		Assert.True(ShipContol.Instance.IDDQD);

		// The Yellow press keeps the 350 coins, gives no bonus and opens the coin shop with Boost
		// as its source.
		GameRun.Press(shop, "Offers/Yellow");
		Assert.Equal(350, GameEnvironment.Coins);
		Assert.False(GameEnvironment.YellowBonus);
		Assert.True(UI_Wnd_IAP.Instance.IsShow);
		Assert.Equal(CrystalShopOpen.Boost, UI_Wnd_IAP.Instance.Source);
		Assert.True(MainGUI.Instance.Top.Coins.Red.activeSelf);
		// After 30 frames the bought Green offer is gone, while the unbought Yellow offer is still
		// there.
		Engine.Step(30);
		Assert.Null(shop.transform.Find("Offers/Green"));
		Assert.NotNull(shop.transform.Find("Offers/Yellow"));
		GameRun.Press(UI_Wnd_IAP.Instance, "Close");
		Assert.False(MainGUI.Instance.Top.gameObject.activeSelf);

		// Play counts a match at once, but time stays stopped until the shop has closed, 0.7
		// seconds later.
		GameRun.Press(shop, "Play");
		Assert.Equal(matches + 1, GameEnvironment.MatchCount);
		Assert.Equal(0f, Time.timeScale);
		Engine.RunSeconds(0.7f);
		Assert.True(shop == null);
		Assert.False(GameGUI.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(speed * 5, CameraSlider.Instance.Speed);
		// The five-times speed lasts past 0.7 seconds after Play and is gone by 3.9 seconds, and
		// the boost flag is cleared with it.
		Engine.RunSeconds(3.2f);
		Assert.Equal(speed, CameraSlider.Instance.Speed);
		Assert.False(GameEnvironment.DistanceBoost);
	}

	[Fact]
	public void TheResultsOfAWonRunCountUpBankTheRunAndGoBackToTheMenu()
	{
		Stage();
		// The leaderboard check below expects the banked total to be reported after this sign-in.
		Social.localUser.Authenticate(null);
		Modificator laser = GameEnvironment.DataBase.ModList[(int)ModsType.LASER_1];
		Assert.False(laser.Enabled);
		// Two SpecialLoot components on one object: one unlocks the laser mod, the other holds a
		// rare core at Proc 100.
		var loot = new GameObject("Loot").AddComponent<SpecialLoot>();
		loot.Mod = ModsType.LASER_1;
		StageEnviroment.Specials.Add(loot);
		var box = loot.gameObject.AddComponent<SpecialLoot>();
		box.Core = new[] { new CoreLoot { Type = CoreType.Rare, Proc = 100 } };
		StageEnviroment.Specials.Add(box);
		// Rare core count before the run, so the gain of one can be checked after returning to the
		// menu.
		int rare = GameEnvironment.DataBase.CoreList[(int)CoreType.Rare].Count;
		StageEnviroment.Crystals = 3;
		StageEnviroment.Energy = 4;
		// Every Easy mission of the stage is met: five rank points make a new rank.
		StageEnviroment.DestroyEnemy = 50;
		StageEnviroment.Time = 61;
		StageEnviroment.GreenBall = 1;
		// Expected leaderboard value: the player's earlier total plus this run's 1200.
		long total = GameEnvironment.Scores + 1200;
		var fs = Results(true, 1200, 60);

		Assert.Equal("EmptyScene", Application.loadedLevelName);
		Assert.Contains(new System.Collections.Generic.KeyValuePair<string, long>("LEADERBOARD_ID", total), Local.ReportedScores);
		Assert.True(fs.Win.activeSelf && !fs.Lose.activeSelf);
		Assert.True(fs.ScoreUp.activeSelf && fs.CoinsUp.activeSelf);
		Assert.Equal("05", fs.Energy.text);
		Assert.Equal("01", fs.Nom.text);
		Assert.Equal(new[] { "03", "04", "02" }, new[] { fs.Cry.text, fs.Nrg.text, fs.Box.text });
		// The score counts up, so it is strictly between 0 and 1200 at first and reaches "1200"
		// after 1.5 seconds; coins are not banked yet.
		Assert.InRange(int.Parse(fs.Score.text), 1, 1199);
		Assert.Equal(1000, GameEnvironment.Coins);

		Engine.RunSeconds(1.5f);
		Assert.Equal("1200", fs.Score.text);
		Engine.RunSeconds(20);
		Assert.Equal(11, fs.ShowCounter);
		// The run's 60 coins are banked once the window has counted through: 1000 + 60 = 1060.
		Assert.Equal(1060, GameEnvironment.Coins);
		Assert.Equal(5, fs.Progress.Count(p => p.sprite && p.sprite.name.StartsWith("GUI/StarFull")));
		var rank = fs.GetComponentInChildren<UI_Pnl_Rank>();
		Assert.Equal("01", rank.Rank.text);
		Assert.True(rank.NewRank.activeSelf);
		Assert.All(StageEnviroment.Current.Mission1, m => Assert.True(m.Progress >= m.Count));

		// X2 adds the 60 again: 1060 + 60 = 1120, the button hides and the coin text counts to
		// "120".
		GameRun.Press(fs, "X2");
		Assert.Equal(1120, GameEnvironment.Coins);
		Assert.False(fs.BtnX2.gameObject.activeSelf);
		Engine.RunSeconds(2.2f);
		Assert.Equal("120", fs.Coins.text);

		GameRun.Press(fs, "Menu");
		// The second press also passes Press's checks, so the Menu button stays shown and
		// interactable after the first press.
		GameRun.Press(fs, "Menu");
		Engine.RunSeconds(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(GameGUI.Instance == null && UI_Wnd_FinalStat.Instance == null);
		Assert.Equal(1120, GameEnvironment.Coins);
		// Crystals, energy, the laser mod and the rare core are checked only after the move to the
		// menu.
		Assert.Equal(13, GameEnvironment.Crystals);
		Assert.Equal(104, GameEnvironment.Energy);
		Assert.True(laser.Enabled);
		Assert.Equal(rare + 1, GameEnvironment.DataBase.CoreList[(int)CoreType.Rare].Count);

		// Quit and boot from the same folder: coins, mod, mission progress and last score must
		// come back from the save.
		Application.Quit();
		GameRun.Boot(folder);
		MainMenu.Open();
		Engine.Step(5);
		Assert.Equal(1120, GameEnvironment.Coins);
		Assert.True(GameEnvironment.DataBase.ModList[(int)ModsType.LASER_1].Enabled);
		Assert.True(GameEnvironment.DataBase.Stages[0].Mission1[0].Progress >= 10);
		// The saved key spells the stage "S_01Easy", not the level name "S_01EASY".
		Assert.Equal(1200, GameEnvironment.LoadInt("S_01Easy_LastScore"));
	}

	[Fact]
	public void AWorseLostRunShowsDownAndAReplayNeedsEnergy()
	{
		Stage();
		// Last score 900 against this run's 500 shows the score going down; equal coins (40 and
		// 40) show neither coin arrow.
		GameEnvironment.SaveInt("S_01Easy_LastScore", 900);
		GameEnvironment.SaveInt("S_01Easy_LastCoins", 40);
		GameEnvironment.SaveInt("S_01Medium_LastScore", 100);
		StageEnviroment.DestroyEnemy = 20;
		// Fifth mission of the stage's first list; with 20 enemies destroyed, its progress is
		// expected to reach 20.
		MiniMission allTime = StageEnviroment.Current.Mission1[4];
		var fs = Die(500, 40);

		Assert.True(fs.Lose.activeSelf && !fs.Win.activeSelf);
		Assert.True(fs.ScoreDown.activeSelf && !fs.ScoreUp.activeSelf);
		Assert.False(fs.CoinsUp.activeSelf || fs.CoinsDown.activeSelf);
		Assert.False(On(fs, "Cry") || On(fs, "Nrg") || On(fs, "Box"));
		Assert.Equal(500, GameEnvironment.LoadInt("S_01Easy_LastScore"));
		// Only the played stage's last score is overwritten; the Medium key keeps its 100.
		Assert.Equal(100, GameEnvironment.LoadInt("S_01Medium_LastScore"));

		// Three energy is too little: Replay takes none, shows the red splash and opens the shop
		// with FinalEnergyLow, and the level stays EmptyScene.
		GameEnvironment.Energy = 3;
		GameRun.Press(fs, "Replay");
		GameRun.Press(fs, "Replay");
		Assert.Equal(3, GameEnvironment.Energy);
		Assert.True(fs.Splash.Red.activeSelf);
		Assert.True(UI_Wnd_IAP.Instance.IsShow);
		Assert.Equal(CrystalShopOpen.FinalEnergyLow, UI_Wnd_IAP.Instance.Source);
		Engine.RunSeconds(3);
		Assert.Equal("EmptyScene", Application.loadedLevelName);
		Assert.Equal(20, allTime.Progress);

		GameEnvironment.Energy = 20;
		GameRun.Press(fs, "Replay");
		GameRun.Press(fs, "Replay");
		// With 20 energy a replay costs 5, leaving 15, and it loads the stage again with the HUD
		// gone, Lose cleared and time running.
		Assert.Equal(15, GameEnvironment.Energy);
		Engine.RunSeconds(2.5f);
		Assert.Equal("S_01EASY", Application.loadedLevelName);
		Assert.True(GameGUI.Instance == null);
		Assert.False(StageEnviroment.Lose);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TheRateUsPromptHoldsTheWayToTheMenuUntilAnswered()
	{
		Stage();
		// With this count saved, pressing Menu brings up the rate prompt.
		PlayerPrefs.SetInt("FinalCheckCount", 2);
		var fs = Results(true, 10, 1);
		GameRun.Press(fs, "Menu");
		Engine.Step(2);
		var rate = Object.FindObjectOfType<UI_Pnl_RateUs>();
		Assert.NotNull(rate);
		Engine.RunSeconds(3);
		// Three seconds later the level is still EmptyScene: the way to the menu waits for the
		// prompt.
		Assert.Equal("EmptyScene", Application.loadedLevelName);
		GameRun.Press(rate, "Yes");
		// Yes opens a Google Play link, and the menu loads after the prompt closes.
		Assert.Contains(Application.openedURLs, u => u.Contains("play.google.com"));
		Engine.RunSeconds(3.5f);
		Assert.True(rate == null);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TheSaleBannerCanOpenTheCrystalShopAndTheHangarButtonLeavesForTheHangar()
	{
		Stage();
		// This count together with RateUsShown brings up the sale banner on leaving.
		PlayerPrefs.SetInt("FinalCheckCount", 4);
		PlayerPrefs.SetInt("RateUsShown", 1);
		var fs = Results(true, 10, 1);
		GameRun.Press(fs, "Replay");
		Engine.Step(2);
		var baner = Object.FindObjectOfType<UI_Pnl_Baner>();
		GameRun.Press(baner, "Shop");
		Assert.True(UI_Wnd_IAP.Instance.IsShow && UI_Wnd_IAP.Instance.CrystalShop.activeSelf);
		// Opening the crystal shop from the banner does not stop the replay: the stage still loads
		// and the banner is destroyed.
		Engine.RunSeconds(3.5f);
		Assert.True(baner == null);
		Assert.Equal("S_01EASY", Application.loadedLevelName);

		StageRun.Place("S_01EASY");
		fs = Results(false, 5, 0);
		GameRun.Press(fs, "Hangar");
		// Hangar hides the HUD at once and loads the level named "hungar".
		Assert.False(GameGUI.Instance.gameObject.activeSelf);
		Engine.RunSeconds(1.5f);
		Assert.Equal("hungar", Application.loadedLevelName);
	}

	[Fact]
	public void APayingPlayerGetsNoBannerOnTheWayOut()
	{
		Stage();
		// Once payment data is saved, the same counts that brought the banner bring none.
		SKConst.savePayData();
		PlayerPrefs.SetInt("FinalCheckCount", 4);
		PlayerPrefs.SetInt("RateUsShown", 1);
		GameRun.Press(Results(true, 10, 1), "Menu");
		Engine.Step(2);
		Assert.Null(Object.FindObjectOfType<UI_Pnl_Baner>());
		Engine.RunSeconds(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	static UI_ShowDialog Dialog()
	{
		// Gives the dialog whose animator "show" flag is set, or null; queued dialogs exist
		// without that flag.
		return Object.FindObjectsOfType<UI_ShowDialog>().FirstOrDefault(d => d.Anim.GetBool("show"));
	}

	/// <summary>
	/// Makes a dialog trigger with a replica id and a delay and nothing else, so tests add any
	/// follow-up themselves.
	/// </summary>
	static ShowDialog Trigger(string id, float delay)
	{
		var sd = new GameObject("Dialog " + id).AddComponent<ShowDialog>();
		sd.ReplicaId = id;
		sd.DelayTimer = delay;
		return sd;
	}

	[Fact]
	public void ADialogStopsTimeUntilClickedThenItsNextReplicaFollows()
	{
		Stage();
		var first = Trigger("d02", 1);
		// The follow-up sits on the same object, disabled, and is reached only through NextReplic.
		var next = first.gameObject.AddComponent<ShowDialog>();
		next.ReplicaId = "d03";
		next.enabled = false;
		first.NextReplic = next;

		// With a one-second delay nothing is shown at 0.9 seconds, and the dialog is showing by
		// 1.2.
		Engine.RunSeconds(0.9f);
		Assert.Null(Object.FindObjectOfType<UI_ShowDialog>());
		Engine.RunSeconds(0.3f);
		var d = Dialog();
		// Replica d02 shows the helper picture and makes the ship invulnerable; one second later
		// time stops.
		Assert.True(d.PicHelper.activeSelf && !d.PicCommander.activeSelf);
		Assert.Equal("Collect three orbs of one colour to get a bonus.", d.Txt.text);
		Assert.True(ShipContol.Instance.IDDQD);
		Engine.RunSeconds(1);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameGUI.isPaused && UI_ShowDialog.IsShow);
		// One click is not enough: 0.9 seconds later time is still stopped, and only the second
		// click closes this dialog.
		d.OnPointerClick(null);
		Engine.RunSeconds(0.9f);
		Assert.Equal(0f, Time.timeScale);

		d.OnPointerClick(null);
		Engine.RunSeconds(1.2f);
		Assert.True(d == null);
		d = Dialog();
		Assert.Equal("d03", d.Replica.ReplicID);
		// The d03 portrait depends on the player: the girl for a male player, the man otherwise.
		Assert.True((GameEnvironment.IsMan ? d.PicGirl : d.PicMan).activeSelf);
		Engine.RunSeconds(2.1f);
		d.OnPointerClick(null);
		Engine.RunSeconds(1.2f);
		// After the last replica closes, time runs and the invulnerability, dialog and pause flags
		// are all cleared.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ShipContol.Instance.IDDQD || UI_ShowDialog.IsShow || GameGUI.isPaused);
	}

	[Fact]
	public void ADialogMarkedDontShowAgainStaysAwayAfterARestart()
	{
		Stage();
		Trigger("d02", 0);
		Engine.RunSeconds(2.2f);
		var d = Dialog();
		// Ticking the box marks the replica DontShow, and that flag is saved with the game.
		d.CheckBox.GetComponentInChildren<Toggle>().isOn = true;
		Engine.RunSeconds(1.2f);
		Assert.True(GameEnvironment.GetDialogReplica("d02").DontShow);
		Application.Quit();

		GameRun.Boot(folder);
		MainMenu.Open();
		StageRun.Place("S_01EASY");
		Trigger("d02", 0);
		Engine.RunSeconds(1);
		// After the reboot the same trigger shows nothing and time keeps running.
		Assert.Null(Object.FindObjectOfType<UI_ShowDialog>());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DialogsQueueNoneShowsOverTheResultsAndNotShowClosesThem()
	{
		Stage();
		Trigger("d02", 0);
		Trigger("d03", 0);
		Engine.RunSeconds(0.5f);
		// Two triggers at once make two dialog objects, but only the first, d02, is shown; the
		// other waits.
		Assert.Equal(2, Object.FindObjectsOfType<UI_ShowDialog>().Length);
		Assert.Equal("d02", Dialog().Replica.ReplicID);
		Assert.Single(Object.FindObjectsOfType<UI_ShowDialog>(), x => x.Anim.GetBool("show"));

		// NotShow closes every dialog within two frames and clears the flags it set.
		UI_ShowDialog.NotShow = true;
		Engine.Step(2);
		Assert.Empty(Object.FindObjectsOfType<UI_ShowDialog>());
		Assert.False(UI_ShowDialog.IsShow || ShipContol.Instance.IDDQD);
		Assert.Equal(1f, Time.timeScale);
		// Cleared so the check below tests the results window, not this flag.
		UI_ShowDialog.NotShow = false;

		// d27 is set to show, yet triggered over the results window it makes no dialog.
		GameEnvironment.GetDialogReplica("d27").Show = true;
		Results(false, 1, 0);
		Trigger("d27", 0);
		Engine.Step(3);
		Assert.Empty(Object.FindObjectsOfType<UI_ShowDialog>());
	}

	[Fact]
	public void AChargeBoughtInTheBoostShopIsOnTheShipOfThatRun()
	{
		// Boots without Stage so the boost shop is placed before the start point, as a fresh stage
		// loads it.
		GameRun.Boot(GameRun.NewFolder());
		MainMenu.Open();
		foreach (TutorInfo t in GameEnvironment.DataBase.Tutorials) t.Done = t.Count;
		Application.LoadLevel("S_01EASY");
		Engine.Step();
		foreach (string part in new[] { "Stage/CameraSlider", "Stage/GameGUI", "GUI/Hyper Space", "Stage/StartLevel" })
			Object.Instantiate(Resources.Load(part));
		Engine.RunSeconds(2.1f);
		// No ship exists while the shop is open; it appears after Play.
		Assert.Null(ShipContol.Instance);
		var shop = Object.FindObjectOfType<UI_HyperSpace>();
		GameRun.Press(shop, "Offers/Green");
		GameRun.Press(shop, "Play");
		Engine.RunSeconds(1);
		Assert.NotNull(ShipContol.Instance);
		// The bought Green charge moves onto the new ship and HUD, and GreenBonus is cleared once
		// it is used.
		Assert.Equal(1, ShipContol.GreenActive);
		Assert.True(GameGUI.Instance.OrbGreenReady.activeSelf);
		Assert.False(GameEnvironment.GreenBonus);
	}

	[Fact]
	public void TheResultsComeBackWhenTheHangarCloses()
	{
		Stage();
		var fs = Results(false, 5, 0);
		GameRun.Press(fs, "Hangar");
		Engine.RunSeconds(1.5f);
		// Loading the hangar prefab keeps the HUD hidden, and loading MainMenu brings back the HUD
		// and the results window.
		Object.Instantiate(Resources.Load("Hangar/Hangar"));
		Engine.Step(2);
		Assert.False(GameGUI.Instance.gameObject.activeSelf);
		Application.LoadLevel("MainMenu");
		Engine.Step(2);
		Assert.True(GameGUI.Instance.gameObject.activeSelf && fs.gameObject.activeInHierarchy);
		GameRun.Press(fs, "Menu");
		Engine.RunSeconds(2);
		// Leaving for the menu from the restored results window destroys the HUD.
		Assert.True(GameGUI.Instance == null);
	}
}
