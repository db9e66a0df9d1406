/*
 * Drives the in-app shop window end to end. Menu boots a save folder, optionally cuts network
 * reachability, opens the main menu and steps five frames before reading UI_Wnd_IAP.Instance.
 * Tests then press buttons by hierarchy path and advance time.
 * StandardPurchasingModule.AllowNextPurchase is called before every purchase meant to succeed;
 * without it the store refuses. Balances are checked both live on GameEnvironment and in the save
 * through SKConst.LoadCript, and several tests close the shop while coins are still counting up to
 * show the reward is granted once and in full.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

public class ShopTests
{
	// A fresh start with the store's manager and the main menu (the shop window sits under it).
	static UI_Wnd_IAP Menu(string folder = null, bool online = true)
	{
		// Passing a folder lets a test reboot onto the same save to check what persisted; null
		// means a new one.
		GameRun.Boot(folder ?? GameRun.NewFolder());
		if (!online)
			Application.internetReachability = NetworkReachability.NotReachable;
		MainMenu.Open();
		// Five frames let the menu and its shop window finish starting before Instance is read.
		Engine.Step(5);
		return UI_Wnd_IAP.Instance;
	}

	static T Part<T>(UI_Wnd_IAP shop, string path) where T : Component
	{
		// Paths are relative to the shop root, such as "Coins/Pack 1/Price"; a wrong path makes
		// Find return null, and the call then throws.
		return shop.transform.Find(path).GetComponent<T>();
	}

	static string Text(UI_Wnd_IAP shop, string path)
	{
		return Part<Text>(shop, path).text;
	}

	static int Count<T>() where T : Object
	{
		return Object.FindObjectsOfType<T>().Length;
	}

	static string Saved(string key)
	{
		// Reads from the saved data, so a match shows the change was written and not only held in
		// memory.
		return SKConst.LoadCript()[key];
	}

	[Fact]
	public void AnUnpaidPackClosesItsPushAndTellsTheStoreFromTheNetwork()
	{
		var shop = Menu();
		MainGUI.Instance.ShowIAP_Coins();
		Engine.Step();
		// The pack gives 5000 coins; the starting balance is 1000, as later asserts show.
		Assert.Equal("5000", Text(shop, "Coins/Pack 1/Value"));
		Assert.Equal("$ 0.01", Text(shop, "Coins/Pack 1/Price"));

		GameRun.Press(shop, "Coins/Pack 1");
		Engine.Step();
		var push = GameObject.Find("Push(Clone)");
		// After one frame the push is already hiding because the purchase was refused; half a
		// second later it is destroyed and nothing has been credited.
		Assert.False(push.GetComponent<Animator>().GetBool("show"));
		Engine.RunSeconds(0.5f);
		Assert.True(push == null);
		Assert.False(UI_Wnd_IAP.Animating);
		Assert.Equal(1000, GameEnvironment.Coins);
		// A refused purchase leaves Connected false, yet with the network up no internet error is
		// raised.
		Assert.False(shop.Connected);
		Assert.False(shop.InternetError);
		Assert.False(shop.transform.Find("Error/No Internet").gameObject.activeSelf);

		// The same press without network is now reported as an internet error.
		Application.internetReachability = NetworkReachability.NotReachable;
		GameRun.Press(shop, "Coins/Pack 1");
		Engine.RunSeconds(0.5f);
		Assert.True(shop.InternetError);
		Assert.True(shop.transform.Find("Error/No Internet").gameObject.activeSelf);
		Assert.Equal(1000, GameEnvironment.Coins);
	}

	[Fact]
	public void AnOfflineShopShowsTheErrorAndRestoreAsksTheStoreAgain()
	{
		var shop = Menu(online: false);
		MainGUI.Instance.ShowIAP_Coins();
		Engine.Step();
		Assert.False(shop.Connected);
		Assert.True(shop.transform.Find("Error/No Internet").gameObject.activeSelf);
		// With no store connection the price label stays empty.
		Assert.Equal("", Text(shop, "Coins/Pack 1/Price"));

		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		// Restore retries the store once the network is back; one frame is enough to connect and
		// hide the error.
		GameRun.Press(shop, "Error/Restore");
		Engine.Step();
		Assert.True(shop.Connected);
		Assert.False(shop.transform.Find("Error/No Internet").gameObject.activeSelf);
		GameRun.Press(shop, "Tabs/Crystals");
		Assert.Equal("50", Text(shop, "Crystals/Pack 4/Value"));
		Assert.Equal("$ 0.01", Text(shop, "Crystals/Pack 4/Price"));

		GameRun.Press(shop, "Close");
		Assert.False(shop.IsShow || shop.gameObject.activeSelf);
	}

	[Fact]
	public void APaidPackFliesItsCoinsAndCountsTheBalanceUp()
	{
		var shop = Menu();
		MainGUI.Instance.ShowIAP_Coins();
		Engine.Step();
		StandardPurchasingModule.AllowNextPurchase();
		GameRun.Press(shop, "Coins/Pack 1");
		// The save holds 6000 immediately, before the animation; the live balance catches up only
		// as the coins land.
		Assert.Equal("6000", Saved("COINS"));

		Engine.RunSeconds(0.5f);
		var fx = Object.FindObjectOfType<UIRespawn>();
		int shown = int.Parse(MainGUI.Instance.Coins_UI[0].text);
		// Midway, the counter shows a value strictly between 1000 and 6000, and UIRespawn holds
		// 5–19 flying coins.
		Assert.InRange(shown, 1001, 5999);
		Assert.InRange(fx.transform.childCount, 5, 19);
		Assert.True(UI_Wnd_IAP.Animating);

		Engine.RunSeconds(4);
		Assert.Equal(6000, GameEnvironment.Coins);
		// The HUD pads the balance to seven digits.
		Assert.Equal("0006000", MainGUI.Instance.Coins_UI[0].text);
		// The effect destroys itself when done, which Unity's == reports as null.
		Assert.True(fx == null);
		Assert.False(UI_Wnd_IAP.Animating);

		// Closing the shop while the coins count up keeps the whole pack.
		StandardPurchasingModule.AllowNextPurchase();
		GameRun.Press(shop, "Coins/Pack 1");
		Engine.RunSeconds(0.5f);
		GameRun.Press(shop, "Close");
		Engine.RunSeconds(2);
		// 6000 + 5000 = 11000: the second pack is fully credited although the shop closed 0.5 s
		// into its count.
		Assert.Equal(11000, GameEnvironment.Coins);
	}

	[Fact]
	public void CrystalsTradeForCoinsAndTheTradeIsSaved()
	{
		var shop = Menu();
		MainGUI.Instance.ShowIAP_Coins();
		Engine.Step();
		Assert.Equal("1000", Text(shop, "Coins/Trade 1/Value"));
		// Trade 1 turns 10 crystals into 1000 coins; the new save starts with exactly 10 crystals,
		// so one trade empties them.
		Assert.Equal("10", Text(shop, "Coins/Trade 1/Price"));

		GameRun.Press(shop, "Coins/Trade 1");
		Engine.RunSeconds(4);
		Assert.Equal(2000, GameEnvironment.Coins);
		Assert.Equal(0, GameEnvironment.Crystals);
		Assert.Equal("2000", Saved("COINS"));
		Assert.Equal("0", Saved("CRYSTALS"));
		Assert.False(UI_Wnd_IAP.Animating);
		// No UIRespawn remains once the animation finishes.
		Assert.Equal(0, Count<UIRespawn>());

		// A trade still running when the shop is closed ends and is saved.
		GameEnvironment.Crystals = 10;
		GameRun.Press(shop, "Coins/Trade 1");
		Engine.RunSeconds(0.5f);
		GameRun.Press(shop, "Close");
		Engine.RunSeconds(2);
		// Three lots of 1000 give 3000, saved with crystals back at 0, even though the shop closed
		// mid-count.
		Assert.Equal("3000", Saved("COINS"));
		Assert.Equal("0", Saved("CRYSTALS"));
	}

	[Fact]
	public void TooFewCrystalsFlashRedAndOpenTheCrystalShop()
	{
		var shop = Menu();
		// Five crystals is below the trade's price of 10.
		GameEnvironment.Crystals = 5;
		MainGUI.Instance.ShowIAP_Coins();
		Engine.Step();
		GameRun.Press(shop, "Coins/Trade 1");
		Engine.Step();
		Assert.NotNull(GameObject.Find("Red Push(Clone)"));
		// The top bar's crystal counter turns red alongside the red push.
		Assert.True(MainGUI.Instance.Top.Crystal.Red.activeSelf);
		// About a second later the crystal tab replaces the coin tab, with CoinsShop recorded as
		// its source; nothing has been spent.
		Engine.RunSeconds(1.2f);
		Assert.True(shop.CrystalShop.activeSelf);
		Assert.False(shop.CoinShop.activeSelf);
		Assert.Equal(CrystalShopOpen.CoinsShop, shop.Source);
		Assert.Equal(1000, GameEnvironment.Coins);
		Assert.Equal(5, GameEnvironment.Crystals);
	}

	[Fact]
	public void AWatchedAdPaysMutesTheMusicAndStartsTheCooldown()
	{
		var shop = Menu();
		MainGUI.Instance.ShowIAP_Coins();
		Engine.Step();
		Assert.Equal("100", Text(shop, "Coins/Watch Ads/Value"));
		var volumes = new List<float>();
		var screens = new List<int>();
		// Records each music volume change together with how many info panels exist at that
		// moment. The expected order: muted before the ad panel appears, restored while it is
		// still shown.
		GameEnvironment.Music.VolumeChange += v => { volumes.Add(v); screens.Add(Count<UI_Pnl_Info>()); };

		GameRun.Press(shop, "Coins/Watch Ads");
		Engine.RunSeconds(3);
		Assert.Equal(new[] { 0f, GameEnvironment.MusicVolume }, volumes);
		Assert.Equal(new[] { 0, 1 }, screens);
		Assert.Equal(0, Count<UI_Pnl_Info>());
		Assert.Equal(1100, GameEnvironment.Coins);
		Assert.Equal("1100", Saved("COINS"));
		// After one watched ad the counter is 1 and the next reward shows 150.
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentAds"));
		Assert.Equal("150", Text(shop, "Coins/Watch Ads/Value"));
		// A UI_Timer now sits under the button for the cooldown.
		var timer = shop.transform.Find("Coins/Watch Ads").GetComponentInChildren<UI_Timer>();
		Assert.NotNull(timer);

		// During the cooldown the timer covers the button: a tap shows the red push, and an ad
		// asked for anyway is refused.
		timer.GetComponent<Button>().onClick.Invoke();
		Assert.NotNull(GameObject.Find("Red Push(Clone)"));
		GameRun.Press(shop, "Coins/Watch Ads");
		Engine.RunSeconds(3);
		Assert.Equal(1100, GameEnvironment.Coins);
		// The refused ad leaves the counter at 1 and starts no animation.
		Assert.Equal(1, GameEnvironment.DataBase.AdsTime.Current);
		Assert.False(UI_Wnd_IAP.Animating);

		// Once the cooldown is over the next ad pays its own reward once, even with the shop closed
		// while its coins count up.
		GameEnvironment.DataBase.AdsTime.LastShow = System.DateTime.Now.AddHours(-1);
		GameRun.Press(shop, "Coins/Watch Ads");
		Engine.RunSeconds(0.5f);
		GameRun.Press(shop, "Close");
		Engine.RunSeconds(3);
		// 1100 + 150 = 1250: the second reward is paid exactly once, even though the shop closed
		// while counting.
		Assert.Equal(1250, GameEnvironment.Coins);
	}

	[Fact]
	public void LootBoxesGiveCoresAModTheShipAndSellOut()
	{
		var shop = Menu();
		GameEnvironment.Crystals = 500;
		MainGUI.Instance.ShowIAP_Chest();
		Engine.Step();
		var randomMods = new[] { "BLASTER 2", "LASER 2", "SHIELD" };
		// Counts which of the three possible random mods are owned beforehand, so the box can be
		// shown to add exactly one.
		int owned = randomMods.Count(m => GameEnvironment.GetMod(m).Enabled);

		// The Core Box's 100 crystals are taken at the click, before any frame.
		Part<UI_Btn_IAP_Box>(shop, "Boxes/Core Box").OnPointerClick(null);
		Assert.Equal(400, GameEnvironment.Crystals);
		Engine.RunSeconds(1);
		// Core list 3 holds 10 after the box.
		Assert.Equal(10, GameEnvironment.DataBase.CoreList[3].Count);
		Assert.Equal(owned + 1, randomMods.Count(m => GameEnvironment.GetMod(m).Enabled));

		Part<UI_Btn_IAP_Box>(shop, "Boxes/FireFly Box").OnPointerClick(null);
		Engine.RunSeconds(1);
		// The FireFly Box costs 300 (400 → 100). It equips the third hangar ship (index 2),
		// unlocks its three mods and shows Sold Out.
		Assert.Equal(100, GameEnvironment.Crystals);
		Assert.Equal(HangarShipStatus.Equip, GameEnvironment.HShipStatus[2]);
		Assert.True(new[] { "ARMOR+LASER", "LASER 1", "SHIELD 2" }.All(m => GameEnvironment.GetMod(m).Enabled));
		Assert.True(shop.transform.Find("Boxes/FireFly Box/Sold Out").gameObject.activeSelf);
		Assert.Equal("100", Saved("CRYSTALS"));
		// Ship statuses are saved under 1-based keys, so index 2 is HShipStatus3, stored as the
		// enum's integer.
		Assert.Equal(((int)HangarShipStatus.Equip).ToString(), Saved("HShipStatus3"));

		GameEnvironment.Crystals = 50;
		// 50 crystals is short of the Core Box's 100, so nothing is spent and the crystal tab
		// opens with BoxShop as its source.
		Part<UI_Btn_IAP_Box>(shop, "Boxes/Core Box").OnPointerClick(null);
		Engine.RunSeconds(1.2f);
		Assert.Equal(50, GameEnvironment.Crystals);
		Assert.True(shop.CrystalShop.activeSelf);
		Assert.Equal(CrystalShopOpen.BoxShop, shop.Source);
	}

	[Fact]
	public void TheSpecialShipBoughtFillsItsModsAndMarksTheOfferSold()
	{
		var shop = Menu();
		MainGUI.Instance.ShowIAP_Chest();
		Engine.Step();
		Assert.False(shop.transform.Find("Boxes/FireFly Box/Sold Out").gameObject.activeSelf);
		var buy = Part<Button>(shop, "Boxes/Special Ship");
		Assert.True(buy.isActiveAndEnabled && buy.IsInteractable());
		Assert.Equal("$ 0.01", Text(shop, "Boxes/Special Ship/Price"));

		buy.onClick.Invoke();
		Engine.RunSeconds(0.5f);
		// Without AllowNextPurchase the store refuses and the ship stays at Buy.
		Assert.Equal(HangarShipStatus.Buy, GameEnvironment.HShipStatus[2]);

		StandardPurchasingModule.AllowNextPurchase();
		buy.onClick.Invoke();
		// Checked straight after Invoke with no frame stepped, so the grant is synchronous.
		Assert.Equal(HangarShipStatus.Equip, GameEnvironment.HShipStatus[2]);
		Assert.Equal(((int)HangarShipStatus.Equip).ToString(), Saved("HShipStatus3"));
		var mod = GameEnvironment.GetMod("LASER 1");
		// LASER 1 is filled to its maximum points.
		Assert.Equal(mod.AllPoints, mod.Points);
		Assert.True(shop.transform.Find("Boxes/FireFly Box/Sold Out").gameObject.activeSelf);
		// The button remains but is no longer interactable.
		Assert.False(buy.IsInteractable());
	}

	static UI_MailBox MailBox()
	{
		return Object.FindObjectOfType<UI_MailBox>();
	}

	static UI_Pnl_MailInfo OpenMail(UI_MailBox box)
	{
		// The click opens the mail info panel within a frame, which is then looked up.
		box.OnPointerClick(null);
		Engine.Step();
		return Object.FindObjectOfType<UI_Pnl_MailInfo>();
	}

	[Fact]
	public void MailedPrizesWaitInTheBoxAcrossARestartAndGrantOnClose()
	{
		string folder = GameRun.NewFolder();
		Menu(folder);
		var box = MailBox();
		Assert.False(box.Art.activeSelf);
		// The box art appears once mail is waiting; after these three calls the badge reads 2.
		UI_MailBox.MailForPlayer(1, 0, 3, null, "2026-12-01");
		UI_MailBox.MailForPlayer(2, 0, 5, null, "2026-12-02");
		UI_MailBox.MailForPlayer(3, 0, 5, null, "2026-12-02");
		Assert.Equal("2", box.Count.text);
		Assert.True(box.Art.activeSelf);

		var info = OpenMail(box);
		// The first mail opened carries a mod. Opening it lowers the badge to 1, but the mod is
		// granted only when the panel closes.
		Assert.Equal("name, you reached rank 3!", info.TextTop.text);
		Assert.True(info.transform.Find("Mod").gameObject.activeSelf);
		Assert.NotEqual("", info.ModInfo.text);
		Assert.Equal("1", box.Count.text);
		Assert.False(GameEnvironment.GetMod("BLASTER 2").Enabled);
		GameRun.Press(info, "Close");
		Engine.RunSeconds(0.5f);
		Assert.True(info == null);
		Assert.True(GameEnvironment.GetMod("BLASTER 2").Enabled);
		// Quitting and rebooting onto the same folder shows that both the granted mod and the
		// remaining mail were saved.
		Application.Quit();

		Menu(folder);
		box = MailBox();
		Assert.True(GameEnvironment.GetMod("BLASTER 2").Enabled);
		Assert.Equal("1", box.Count.text);
		// CloseInfo grants the prize just as pressing Close does.
		OpenMail(box).CloseInfo();
		Engine.RunSeconds(0.5f);
		Assert.True(GameEnvironment.GetMod("LASER 2").Enabled);
		Assert.Equal("0", box.Count.text);

		// A prize mod the player owns already is paid in crystals.
		int crystals = GameEnvironment.Crystals;
		UI_MailBox.MailForPlayer(1, 0, 7, null, "2026-12-03");
		info = OpenMail(box);
		Assert.True(info.transform.Find("Crystals").gameObject.activeSelf);
		Assert.Equal("10", info.CryInfo.text);
		info.CloseInfo();
		Engine.RunSeconds(0.5f);
		// The crystals are added both live and in the save.
		Assert.Equal(crystals + 10, GameEnvironment.Crystals);
		Assert.Equal((crystals + 10).ToString(), Saved("CRYSTALS"));
	}
}
