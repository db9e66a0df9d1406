/*
 * Drives the main menu through its buttons, windows and timers, and checks what the player would
 * see. Each test boots a save folder, opens the menu and steps the engine frame by frame. Game
 * state lives in static members of GameEnvironment and StageEnviroment, so the tests set it
 * directly and put back the static flags that would otherwise reach later tests. Finish builds a
 * rank out of done missions, and buttons are clicked through GameRun.Press by their child path.
 * After state is changed by hand, UpdateData must be called before the counters show it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using Object = UnityEngine.Object;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// Boots the given folder, or a fresh one, then opens the menu. It steps two frames so the
	/// menu's components finish starting before the test reads MainGUI.Instance.
	/// </summary>
	static MainGUI Menu(string folder = null)
	{
		GameRun.Boot(folder ?? GameRun.NewFolder());
		MainMenu.Open();
		Engine.Step(2);
		return MainGUI.Instance;
	}

	static StageInfoData Stage(int i) { return GameEnvironment.DataBase.Stages[i]; }

	// Finishes the first n missions of the stages, in order: every 5 make one rank.
	static void Finish(int n)
	{
		// Sets Progress to Count on the first n missions, taking stages in order and each stage's
		// easy, medium and hard tiers in turn. Every call starts again from the first mission, so
		// Finish(20) after Finish(19) adds just one more. With five missions per tier, Finish(6)
		// completes stage 0's easy tier and one medium mission.
		foreach (StageInfoData s in GameEnvironment.DataBase.Stages)
			foreach (MiniMission[] tier in new[] { s.Mission1, s.Mission2, s.Mission3 })
				foreach (MiniMission m in tier)
					if (n-- > 0) m.Progress = m.Count;
	}

	/// <summary>
	/// Returns null when no such object exists, which several tests assert to prove that a window
	/// has closed.
	/// </summary>
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	static GameObject Child(Component c, string path) { return c.transform.Find(path).gameObject; }

	// A player types into the input field at a child path.
	static void Type(Component window, string path, string text)
	{
		// Checking isActiveAndEnabled first makes the test fail when the field sits on a hidden
		// tab, instead of setting text nobody can see.
		var field = window.transform.Find(path).GetComponent<InputField>();
		Assert.True(field.isActiveAndEnabled);
		field.text = text;
	}

	[Fact]
	public void Counters_show_coins_crystals_rank_ship_and_flash_on_spending()
	{
		var gui = Menu();
		GameEnvironment.Coins = 42;
		GameEnvironment.Crystals = 7;
		// Six done missions give rank 01 with 1 of the 5 points needed for the next rank.
		Finish(6);
		GameEnvironment.DataBase.ModList[0].New = true;
		gui.UpdateData();
		// Counters are zero-padded to seven digits: 42 shows as 0000042.
		Assert.Equal("0000042", gui.Coins_UI[0].text);
		Assert.Equal("0000007", gui.Crystal_UI[0].text);
		Assert.Same(gui.Rank_UI, UI_Pnl_Rank.Instance);
		Assert.Equal("01", gui.Rank_UI.Rank.text);
		Assert.Equal("1/5", gui.Rank_UI.Points.text);
		Assert.Equal(GameEnvironment.CurrentShip.GetComponent<ShipContol>().MainPic, gui.ShipPic.sprite);
		Assert.True(gui.NewMods.activeSelf);
		// SetNewRank shows the new-rank mark on the rank panel.
		gui.Rank_UI.SetNewRank(2);
		Assert.True(gui.Rank_UI.NewRank.activeSelf);

		// Spending through the setter refreshes the counter at once and lights the green flash.
		// The flash has gone out 1.2 simulated seconds later, and GameTime advances by about that
		// time.
		GameEnvironment.Coins -= 2;
		Assert.True(gui.Top.Coins.Green.activeSelf);
		Assert.Equal("0000040", gui.Coins_UI[0].text);
		float played = GameEnvironment.GameTime;
		Engine.RunSeconds(1.2f);
		Assert.False(gui.Top.Coins.Green.activeSelf);
		Assert.InRange(GameEnvironment.GameTime - played, 1.1f, 1.3f);

		// Hiding the top bar deactivates its parent on the next frame.
		gui.Top.gameObject.SetActive(false);
		Engine.Step();
		Assert.False(gui.Top.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void Shop_timer_ends_in_lab_complete_and_rank_four_starts_the_one_day_sale()
	{
		var gui = Menu();
		// LabComplete shows while the shop timer is idle. LastShow is set one second short of
		// 14400 seconds ago, so the timer art shows now. After the 1.1 second sleep the timer runs
		// out and gives way to LabComplete. Real sleeps are used because LastShow is measured
		// against DateTime.Now, not engine time.
		Assert.True(gui.LabComplete.activeSelf);
		GameEnvironment.DataBase.AdsTime.LastShow = DateTime.Now.AddSeconds(1 - 14400);
		gui.UpdateData();
		Assert.True(gui.ShopTimer.Art.activeSelf);
		Assert.False(gui.LabComplete.activeSelf);
		System.Threading.Thread.Sleep(1100);
		Engine.Step();
		Assert.True(gui.LabComplete.activeSelf);
		Assert.False(gui.ShopTimer.Art.activeSelf);
		// ReStart on a timer that has already run out makes it end again once the next frame runs
		// after the sleep.
		gui.ShopTimer.Art.SetActive(true);
		gui.ShopTimer.ReStart();
		System.Threading.Thread.Sleep(1100);
		Engine.Step();
		Assert.False(gui.ShopTimer.Art.activeSelf);

		// 19 missions are rank 3, which gives no banner and no sale. The 20th makes rank 4:
		// IapSale4 is stored as Start, and the sale timer and the banner appear.
		Finish(19);
		gui.UpdateData();
		Assert.Null(Find<UI_Pnl_Baner>());
		Assert.False(gui.SaleTimer.Art.activeSelf);
		Finish(20);
		gui.UpdateData();
		Assert.Equal("Start", PlayerPrefs.GetString("IapSale4"));
		Assert.True(gui.SaleTimer.Art.activeSelf);
		var baner = Find<UI_Pnl_Baner>();
		Assert.NotNull(baner);
		// The banner's Shop button opens the crystal tab. The banner is gone 1.2 seconds later,
		// and UpdateData does not bring it back while the sale runs.
		GameRun.Press(baner, "Shop");
		Assert.True(gui.IAP_Shop.IsShow);
		Assert.True(gui.IAP_Shop.CrystalShop.activeSelf);
		Engine.RunSeconds(1.2f);
		Assert.Null(Find<UI_Pnl_Baner>());
		gui.UpdateData();
		Assert.Null(Find<UI_Pnl_Baner>());

		// Firing the timer's end event stores End, sets CurrentSale to 0 and hides the sale timer
		// on the next UpdateData.
		gui.SaleTimer.EndCount.Invoke();
		Assert.Equal("End", PlayerPrefs.GetString("IapSale4"));
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentSale"));
		gui.UpdateData();
		Assert.False(gui.SaleTimer.Art.activeSelf);
	}

	[Fact]
	public void Carousel_scrolls_refuses_a_locked_stage_unlocks_it_and_opens_or_loads_it()
	{
		var gui = Menu();
		var pnl = Find<UI_Pnl_Stages>();
		// The carousel holds three stage buttons, and the first stage is active at start.
		Assert.Equal(3, pnl.GetComponentsInChildren<UI_Btn_Stage>().Length);
		Assert.Same(Stage(0), GameEnvironment.MenuActiveStage);
		UI_Btn_Stage s1 = Stage(0).UI, s2 = Stage(1).UI;
		var drag = s2.GetComponent<EventTrigger>();
		// Dragging the second button from x 600 to x 200 with the mouse held makes it the active
		// button and the active stage. After release and one second, the drag progress is back to
		// 0 and the background animator's ScrollState is 1.
		Engine.SetMouse(new Vector3(600, 300, 0), true);
		Engine.Step();
		drag.OnBeginDrag(null); drag.OnDrag(null);
		Engine.SetMouse(new Vector3(200, 300, 0), true);
		Engine.Step();
		drag.OnDrag(null); drag.OnEndDrag(null);
		Assert.Same(s2, pnl.ActiveButton);
		Assert.Same(Stage(1), GameEnvironment.MenuActiveStage);
		Engine.SetMouse(new Vector3(200, 300, 0), false);
		Engine.RunSeconds(1f);
		Assert.Equal(0f, pnl.DragProgress);
		Assert.Equal(1, Find<UIMainBack>().GetComponent<Animator>().GetInteger("ScrollState"));

		// At rank 0 the second stage carries a lock that asks for rank 01. Pressing it flashes the
		// red rank mark and opens no info window. Pressing the first button makes stage 0 active
		// again.
		Assert.Equal("01", s2.GetComponentInChildren<UI_Pnl_StageLock>().Rank.text);
		GameRun.Press(s2, "");
		Assert.True(gui.Top.Rank.Red.activeSelf);
		Assert.True(UI_Wnd_StageInfo.Instance == null);
		GameRun.Press(s1, "");
		Assert.Same(Stage(0), GameEnvironment.MenuActiveStage);

		// Five missions reach rank 1. Reloading the menu scene rebuilds the buttons without the
		// lock and shows the unlock panel titled with the stage's name.
		Finish(5);
		Application.LoadLevel("MainMenu");
		Engine.Step(2);
		Assert.Null(s2.GetComponentInChildren<UI_Pnl_StageLock>());
		Assert.Equal("Red Nebula", Find<UI_Pnl_UnlockStage>().Title.text);

		// The first press on an inactive stage only selects it. The second press opens its info
		// window for S_02, and Close destroys that window on the next frame.
		GameRun.Press(s2, "");
		Assert.Same(Stage(1), GameEnvironment.MenuActiveStage);
		GameRun.Press(s2, "");
		Engine.Step();
		Assert.Equal("S_02", UI_Wnd_StageInfo.Instance.LevelName);
		Assert.Equal("Red Nebula", UI_Wnd_StageInfo.Instance.Title.text);
		GameRun.Press(UI_Wnd_StageInfo.Instance, "Close");
		Engine.Step();
		Assert.True(UI_Wnd_StageInfo.Instance == null);

		// A load-level button made at runtime opens the info window for its level one frame after
		// the click. Play spends the stage's energy cost and hides the menu, and 1.2 seconds later
		// the scene S_01EASY is loaded.
		var go = new GameObject("Load S_01", typeof(Button), typeof(UI_Btn_LoadLevel));
		go.GetComponent<UI_Btn_LoadLevel>().LevelName = "S_01";
		Engine.Step();
		go.GetComponent<Button>().onClick.Invoke();
		Engine.Step();
		Assert.Equal("S_01", UI_Wnd_StageInfo.Instance.LevelName);
		int energy = GameEnvironment.Energy;
		GameRun.Press(UI_Wnd_StageInfo.Instance, "Play");
		Assert.Equal(energy - Stage(0).EnergyCost, GameEnvironment.Energy);
		Assert.False(gui.MainMenu.gameObject.activeSelf);
		Engine.RunSeconds(1.2f);
		Assert.Equal("S_01EASY", Application.loadedLevelName);
		// The test returns to the menu and lets it settle before the next press.
		Application.LoadLevel("MainMenu");
		Engine.RunSeconds(2f);

		// With no info image, pressing the stage skips the info window and goes straight to the
		// loading screen and the scene S_02. The loading screen is gone two seconds later.
		Stage(1).ImgInfo = null;
		GameRun.Press(s2, "");
		Engine.Step(2);
		Assert.NotNull(Find<UI_Loading>());
		Assert.False(gui.MainMenu.gameObject.activeSelf);
		Engine.RunSeconds(1.2f);
		Assert.Equal("S_02", Application.loadedLevelName);
		Engine.RunSeconds(2f);
		Assert.Null(Find<UI_Loading>());
	}

	[Fact]
	public void Survival_is_refused_below_its_rank_and_opens_its_window_once_reached()
	{
		var gui = Menu();
		// Survival's lock asks for rank 03 at the start, so a click opens no window and flashes
		// the red splash. Fifteen missions give rank 3; after that the lock is hidden and a click
		// opens the info window for the Survival level.
		var st = Find<UI_StBtn>();
		Engine.Step(3);
		Assert.True(st.Lock.gameObject.activeSelf);
		Assert.Equal("03", st.Lock.Rank.text);
		st.Btn.onClick.Invoke();
		Assert.Null(Find<UI_Wnd_StageInfo>());
		Assert.True(st.Splash.Red.activeSelf);

		Finish(15);
		gui.UpdateData();
		Engine.Step(3);
		Assert.False(st.Lock.gameObject.activeSelf);
		st.Btn.onClick.Invoke();
		Engine.Step();
		Assert.Equal("Survival", UI_Wnd_StageInfo.Instance.LevelName);
	}

	[Fact]
	public void Menu_buttons_open_their_windows_and_the_board_ends_the_score_warning()
	{
		string folder = GameRun.NewFolder();
		GameRun.Boot(folder);
		var gui = Menu(folder);
		// A score of 20000 shows the score warning. Opening the leaderboard through Score clears
		// it on the next UpdateData. Local counts how many times each platform screen was shown.
		GameEnvironment.Scores = 20000;
		gui.UpdateData();
		Assert.True(gui.ScoreWarning.activeSelf);
		GameRun.Press(gui, "Main Menu/Score");
		Assert.Equal(1, Local.LeaderboardUIShown);
		gui.UpdateData();
		Assert.False(gui.ScoreWarning.activeSelf);
		GameRun.Press(gui, "Main Menu/Rank");
		Assert.Equal(1, Local.AchievementsUIShown);

		// Lab and Settings can be open together, and the lab window renders through the menu's
		// UI2Camera. Closing the lab destroys it, so its Instance then compares equal to null.
		GameRun.Press(gui, "Main Menu/Lab");
		GameRun.Press(gui, "Main Menu/Settings");
		Engine.Step();
		Assert.NotNull(UI_Wnd_Lab.Instance);
		Assert.Same(gui.UI2Camera, UI_Wnd_Lab.Instance.GetComponent<Canvas>().worldCamera);
		Assert.NotNull(UI_Pnl_Settings.Instance);
		GameRun.Press(UI_Wnd_Lab.Instance, "Close");
		Engine.Step();
		Assert.True(UI_Wnd_Lab.Instance == null);
		// Each shop button shows the shop on its own tab and hides the previous one. The Energy
		// button uses the coin tab.
		GameRun.Press(gui, "Main Menu/Coins");
		Assert.True(gui.IAP_Shop.IsShow && gui.IAP_Shop.CoinShop.activeSelf);
		GameRun.Press(gui, "Main Menu/Crystals");
		Assert.True(gui.IAP_Shop.CrystalShop.activeSelf && !gui.IAP_Shop.CoinShop.activeSelf);
		GameRun.Press(gui, "Main Menu/Chest");
		Assert.True(gui.IAP_Shop.BoxShop.activeSelf && !gui.IAP_Shop.CrystalShop.activeSelf);
		GameRun.Press(gui, "Main Menu/Energy");
		Assert.True(gui.IAP_Shop.CoinShop.activeSelf && !gui.IAP_Shop.BoxShop.activeSelf);
		// Restore shows the in-development panel, and that panel's Close button hides it.
		GameRun.Press(gui, "Main Menu/Restore");
		Assert.True(gui.InDevelopment.activeSelf);
		GameRun.Press(gui, "Main Menu/In Development/Close");
		Assert.False(gui.InDevelopment.activeSelf);

		// Hangar clears UI_Hungar.ActiveObj and shows the loading screen on the next frame. The
		// hungar scene is loaded 1.2 seconds later.
		UI_Hungar.ActiveObj = gui.gameObject;
		GameRun.Press(gui, "Main Menu/Hangar");
		Assert.Null(UI_Hungar.ActiveObj);
		Engine.Step();
		Assert.NotNull(Find<UI_Loading>());
		Engine.RunSeconds(1.2f);
		Assert.Equal("hungar", Application.loadedLevelName);
	}

	[Fact]
	public void Settings_reach_volumes_controls_language_credits_and_close()
	{
		var gui = Menu();
		// Slider values are percentages: 20, 30 and 70 become 0.2, 0.3 and 0.7.
		gui.ShowSettings();
		Engine.Step();
		var s = UI_Pnl_Settings.Instance;
		s.Music.value = 20;
		s.SFX.value = 30;
		s.Sensitivity.value = 70;
		Assert.Equal(0.2f, SoundGroup.GetGroup("Music").Volume, 3);
		Assert.Equal(0.3f, SoundGroup.GetGroup("SFX").Volume, 3);
		Assert.Equal(0.7f, GameEnvironment.ControlSensitivity, 3);
		// Each toggle writes its setting to GameEnvironment as soon as it changes.
		s.Relativ.isOn = true;
		Assert.Equal(ShipControlType.Relative, GameEnvironment.ControlType);
		s.fx3D_Off.isOn = true;
		Assert.True(GameEnvironment.AcceleratorOff);
		s.Touch3D_On.isOn = true;
		Assert.False(GameEnvironment.ForceTouch);
		Assert.True(s.Touch3D_Off.isOn && !s.Touch3D_On.isOn);

		// Dropdown entry 1 switches the language to ru, so the login title no longer reads Login.
		s.GetComponentInChildren<Dropdown>().value = 1;
		Assert.Equal("ru", GameEnvironment.CurrentLng);
		Assert.NotEqual("Login", GameEnvironment.GetTextValue("AU_LoginTitle"));

		// Credits, Our Games and the support button each open an address, which is recorded in
		// Application.openedURLs. After closing, both panels are gone within 0.4 seconds.
		GameRun.Press(s, "Credits");
		var cr = Find<UI_Pnl_Credits>();
		GameRun.Press(cr, "Link");
		Assert.Contains("http://credits.example/", Application.openedURLs);
		GameRun.Press(s, "Our Games");
		Assert.Contains("http://www.studio.example/", Application.openedURLs);
		GameRun.Press(s, "QBA");
		Assert.Contains(Application.openedURLs, u => u.StartsWith("mailto:support@studio.example"));
		GameRun.Press(cr, "Close");
		GameRun.Press(s, "Close");
		Engine.RunSeconds(0.4f);
		Assert.Null(Find<UI_Pnl_Credits>());
		Assert.Null(UI_Pnl_Settings.Instance);
	}

	[Fact]
	public void First_launch_story_picks_the_hero_and_flies_the_first_stage()
	{
		// A fresh folder is a first start, so the story line plays, and its skip button is hidden
		// by 5.2 seconds.
		Menu();
		Assert.True(GameEnvironment.isFirstStart);
		Engine.RunSeconds(5.2f);
		Assert.False(UI_StoryLine.Instance.SkipBtn.activeInHierarchy);
		var sel = Find<Ui_Pnl_SelectChar>();
		// The first choice stands: after Select Girl, pressing Select Man leaves IsMan false.
		GameRun.Press(sel, "Select Girl");
		GameRun.Press(sel, "Select Man");
		Assert.False(GameEnvironment.IsMan);
		// Seven seconds later the first stage has loaded with a free revive, and the first-start
		// flag is cleared.
		Engine.RunSeconds(7f);
		Assert.Equal("S_01EASY", Application.loadedLevelName);
		Assert.True(StageEnviroment.FreeRevive);
		Assert.False(GameEnvironment.isFirstStart);
		Assert.False(UI_HyperSpace.NoNeed);
		Assert.Null(Find<Ui_Pnl_SelectChar>());
		Engine.RunSeconds(2f);
		Assert.Null(Find<UI_Loading>());
		// FreeRevive is static, so it is cleared here to keep it from reaching later tests.
		StageEnviroment.FreeRevive = false;
	}

	[Fact]
	public void Later_launch_hero_choice_goes_back_to_the_menu()
	{
		// The folder is booted before Menu boots it again, so the menu no longer counts as a first
		// start and shows no story line. A story opened by hand and skipped leads to the hero
		// choice, which returns to the menu scene without a free revive.
		string folder = GameRun.NewFolder();
		GameRun.Boot(folder);
		Menu(folder);
		Assert.Null(Find<UI_StoryLine>());
		Object.Instantiate(Resources.Load("MainMenuWindows/Story Line"));
		Engine.Step();
		GameRun.Press(UI_StoryLine.Instance, "Skip");
		Engine.Step();
		GameRun.Press(Find<Ui_Pnl_SelectChar>(), "Select Man");
		Engine.RunSeconds(2.5f);
		Assert.True(GameEnvironment.IsMan);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Null(Find<Ui_Pnl_SelectChar>());
		Assert.False(StageEnviroment.FreeRevive);
	}

	[Fact]
	public void Accounts_register_refuse_a_wrong_password_log_in_and_restore()
	{
		string folder = GameRun.NewFolder();
		var gui = Menu(folder);
		GameRun.Press(gui, "Main Menu/Player");
		Engine.Step();
		var info = UI_Wnd_PlayerInfo.Instance;
		Assert.Same(gui.UI2Camera, info.GetComponent<Canvas>().worldCamera);
		// Clicks Account on the player window and returns the sign-in window that the click
		// creates.
		Func<UI_Win_RegLog> open = () => { GameRun.Press(info, "Account"); return Find<UI_Win_RegLog>(); };
		var w = open();
		Engine.Step();
		Assert.Equal("Registration", w.RegTitle[0].text);
		// A new GUID makes the e-mail unique, so the registration succeeds on every run.
		string mail = Guid.NewGuid().ToString("N") + "@pilots.example";
		Type(w, "Reg/Name", "Ace"); Type(w, "Reg/EMail", mail); Type(w, "Reg/Password", "secret");
		GameEnvironment.Scores = 777;
		// Registering closes the window, and the player window then shows the current score.
		GameRun.Press(w, "Reg/Button");
		Engine.Step();
		Assert.True(w == null);
		Assert.Equal("777", info.Scores.text);

		w = open();
		Engine.Step();
		// Registering the same e-mail again fails with its error text. On the log tab, a wrong
		// password shows its own error.
		Type(w, "Reg/Name", "Ace"); Type(w, "Reg/EMail", mail); Type(w, "Reg/Password", "x");
		GameRun.Press(w, "Reg/Button");
		Assert.Equal("This e-mail is already registered.", w.Error1.text);
		GameRun.Press(w, "Tabs/Log");
		Assert.True(w.LogTab.activeSelf && !w.RegTab.activeSelf);
		Type(w, "Log/EMail", mail); Type(w, "Log/Password", "wrong");
		GameRun.Press(w, "Log/Button");
		Engine.Step();
		Assert.True(w.Error2Obj.activeSelf);
		Assert.Equal("Wrong password.", w.Error2.text);

		// Restore answers an unknown e-mail with an error. A known e-mail shows the notice, and
		// 3.1 seconds later the window returns to the log tab.
		GameRun.Press(w, "Log/Forgot");
		Type(w, "Res/EMail", "nobody@pilots.example");
		GameRun.Press(w, "Res/Button");
		Assert.Equal("No player with this e-mail.", w.Error3.text);
		Type(w, "Res/EMail", mail);
		GameRun.Press(w, "Res/Button");
		Assert.False(w.Error3Obj.activeSelf);
		Assert.Equal("Check your e-mail for the new password.", w.ResDesc.text);
		Engine.RunSeconds(3.1f);
		Assert.True(w.LogTab.activeSelf && !w.FogonTab.activeSelf);
		GameRun.Press(w, "Privacy");
		Assert.Contains("http://www.meltarix.com/privacy_policy/", Application.openedURLs);
		// The right password closes the window. Reopening it and closing both windows destroys
		// them.
		Type(w, "Log/Password", "secret");
		GameRun.Press(w, "Log/Button");
		Engine.Step();
		Assert.True(w == null);
		w = open();
		GameRun.Press(w, "Close");
		GameRun.Press(info, "Close");
		Engine.Step();
		Assert.True(w == null && info == null);

		// Forgot on the login window swaps to its second page, and Close hides both pages.
		var lw = ((GameObject)Object.Instantiate(Resources.Load("MainMenuWindows/Login"))).GetComponent<UI_Win_Login>();
		GameRun.Press(lw, "Win1/Forgot");
		Assert.True(lw.Win2.activeSelf && !lw.Win1.activeSelf);
		GameRun.Press(lw, "Close");
		Assert.False(lw.Win2.activeSelf || lw.Win1.activeSelf);

		// After InitInit, a leaderboard built outside the menu shows its board title, and only the
		// Me row gets a UI_Pnl_LeaderBoard.
		MainGUI.InitInit();
		var board = (GameObject)Object.Instantiate(Resources.Load("MainMenuWindows/Leader Board"));
		Engine.Step();
		Assert.Equal("Leader", board.GetComponent<UI_Win_LeaderBoard>().Board.text);
		Assert.NotNull(Child(board.transform, "Me").GetComponent<UI_Pnl_LeaderBoard>());
		Assert.Null(Child(board.transform, "Row").GetComponent<UI_Pnl_LeaderBoard>());

		// After the menu is reopened on the same folder, logging in with the registered account
		// still closes the window.
		GameRun.Press(Menu(folder), "Main Menu/Player");
		Engine.Step();
		info = UI_Wnd_PlayerInfo.Instance;
		w = open();
		GameRun.Press(w, "Tabs/Log");
		Type(w, "Log/EMail", mail); Type(w, "Log/Password", "secret");
		GameRun.Press(w, "Log/Button");
		Engine.Step();
		Assert.True(w == null);
	}

	[Fact]
	public void Tech_panel_grants_unlocks_resets_and_sets_its_toggles()
	{
		var gui = Menu();
		// Every listed tech button is pressed once. Only the coins and crystals are checked, at
		// 1000000 and 1000.
		GameRun.Press(gui, "Main Menu/Tech");
		Engine.Step(3);
		var tp = gui.tp;
		foreach (string b in new[] { "Add Coins", "Set Crystal", "Set Energy", "Add Session", "Add Win", "Unload Res", "Send", "F1" })
			GameRun.Press(tp, b);
		Assert.Equal(1000000, GameEnvironment.Coins);
		Assert.Equal(1000, GameEnvironment.Crystals);
		// Stage 1 is still locked before the unlock. The Win toggle and UnlockStages are static,
		// so finally puts them back even when an assertion fails.
		Assert.NotNull(Stage(1).UI.GetComponentInChildren<UI_Pnl_StageLock>());
		try
		{
			tp.Win.isOn = true;
			Assert.True(UI_TechPanel.AllWin);
			GameRun.Press(tp, "Unlock Stages");
			Engine.Step();
			Assert.Null(Stage(1).UI.GetComponentInChildren<UI_Pnl_StageLock>());
			}
		finally { tp.Win.isOn = false; GameEnvironment.UnlockStages = false; }
		// All Mod enables every mod and sets the first core count to 999.
		GameRun.Press(tp, "All Mod");
		Assert.True(Array.TrueForAll(GameEnvironment.DataBase.ModList, m => m.Enabled));
		Assert.Equal(999, GameEnvironment.DataBase.CoreList[0].Count);

		// F2 sets the language back to en.
		GameEnvironment.ChangeLanguage("ru");
		GameRun.Press(tp, "F2");
		Assert.Equal("en", GameEnvironment.CurrentLng);

		// Reset deletes the save file, puts coins back to 1000, clears mission progress and
		// removes the NotFirstStart key. Close then hides the panel.
		Finish(5);
		GameEnvironment.Coins = 5;
		GameEnvironment.Save();
		string ini = Path.Combine(Application.persistentDataPath, "zanachka.ini");
		Assert.True(File.Exists(ini));
		GameRun.Press(tp, "Reset");
		Assert.False(File.Exists(ini));
		Assert.Equal(1000, GameEnvironment.Coins);
		Assert.Equal(0, Stage(0).MissionsProgress());
		Assert.False(PlayerPrefs.HasKey("NotFirstStart"));
		GameRun.Press(tp, "Close");
		Assert.False(tp.gameObject.activeSelf);
	}

	[Fact]
	public void Menu_tutorials_show_while_no_window_is_open_and_count_as_done()
	{
		var gui = Menu();
		// The lab hint appears after 1.2 seconds while no window is open. Opening Settings
		// destroys the hint and marks the Lab tutorial done.
		var hint = Child(gui, "Main Menu/Lab Tutorial/Hint");
		Engine.RunSeconds(1.2f);
		Assert.True(hint.activeSelf);
		GameRun.Press(gui, "Main Menu/Settings");
		Engine.Step(2);
		Assert.True(hint == null);
		Assert.Equal(1, Array.Find(GameEnvironment.DataBase.Tutorials, t => t.Id == "Lab").Done);
		GameRun.Press(UI_Pnl_Settings.Instance, "Close");
		Engine.RunSeconds(0.3f);

		// With a current stage set, clicking stage 0 shows a click tutorial under the menu and
		// marks tutorial 2 done. A mouse press removes it, and a second visit shows none.
		StageEnviroment.Current = Stage(0);
		Stage(0).UI.OnClick();
		Engine.RunSeconds(1.2f);
		var click = Find<UI_ClickTutorial>();
		Assert.Same(gui.transform, click.transform.parent);
		Assert.Equal(1, GameEnvironment.DataBase.Tutorials[2].Done);
		Engine.SetMouse(Vector3.zero, true);
		Engine.RunSeconds(1.2f);
		Assert.Null(Find<UI_ClickTutorial>());
		Engine.SetMouse(Vector3.zero, false);
		UI_Wnd_StageInfo.Instance.Close();
		Engine.Step();
		Stage(0).UI.OnClick();
		Engine.RunSeconds(1.5f);
		Assert.Null(Find<UI_ClickTutorial>());
		// The info window left open by the second visit is used for the skip check below.
		StageEnviroment.Current = null;

		// Skipping the first easy mission costs 200 coins. With 100 coins the press changes
		// nothing. With 1000 it leaves 800, completes the mission, closes the skip panel and hides
		// the row.
		var skipRow = Child(UI_Wnd_StageInfo.Instance, "Missions/Row/Skip");
		Assert.True(skipRow.activeSelf);
		skipRow.GetComponent<Button>().onClick.Invoke();
		var skip = Find<UI_Pnl_Skip>();
		Assert.Equal("200", skip.Coins.text);
		GameEnvironment.Coins = 100;
		GameRun.Press(skip, "Coins");
		Assert.Equal(0, Stage(0).Mission1[0].Progress);
		GameEnvironment.Coins = 1000;
		GameRun.Press(skip, "Coins");
		Engine.Step();
		Assert.Equal(800, GameEnvironment.Coins);
		Assert.Equal(Stage(0).Mission1[0].Count, Stage(0).Mission1[0].Progress);
		Assert.Null(Find<UI_Pnl_Skip>());
		Assert.False(skipRow.activeSelf);
	}
}
