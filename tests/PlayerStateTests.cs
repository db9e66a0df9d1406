/*
 * Checks state that outlives a screen: a save written by GameEnvironment.Save and read back by
 * LoadGame after a reboot, a Play Games saved game, energy earned offline, the server sync
 * dictionary, language switching, rank arithmetic, missions counted per run, achievement reports
 * and sound volumes. Each test boots a fresh folder and sets state through GameEnvironment
 * statics, and values written to the save are read back with SKConst. Tests that set
 * StageEnviroment.Current clear it at the end, because it is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class PlayerStateTests
{
	/// <summary>
	/// Configures Play Games with saved games enabled, makes it the active social platform and
	/// signs in the local user. This is why Save also writes the PlayGamesSave file that the test
	/// checks.
	/// </summary>
	static void SignInToPlayGames()
	{
		PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build());
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(null);
	}

	[Fact]
	public void ASaveIsLoadedBackExactlyOnTheNextStart()
	{
		string folder = GameRun.NewFolder();
		GameRun.Boot(folder);
		var db = GameEnvironment.DataBase;
		db.Stages[2].Mission1 = new MiniMission[0];   // a stage with Medium and Hard missions only
		GameEnvironment.Coins = 4321; GameEnvironment.Crystals = 77; GameEnvironment.Scores = 999;
		GameEnvironment.Energy = 42; GameEnvironment.StartDisable = 123456; GameEnvironment.Rank = 3;
		GameEnvironment.KillCount = 12; GameEnvironment.MatchCount = 4; GameEnvironment.HyperCount = 2;
		GameEnvironment.ForgeSkipCount = 1; GameEnvironment.GameTime = 3600.5f;
		GameEnvironment.MusicVolume = 0.25f; GameEnvironment.SFXVolume = 0.75f;
		GameEnvironment.ControlType = ShipControlType.Touch; GameEnvironment.ControlSensitivity = 1.5f;
		GameEnvironment.AcceleratorOn = true; GameEnvironment.StartRec = true; GameEnvironment.ForceTouch = true;
		GameEnvironment.ChangeLanguage("ru");
		GameEnvironment.HShipStatus[1] = HangarShipStatus.Equip;
		var laser = GameEnvironment.GetMod("LASER 2");
		laser.Enabled = true; laser.Points = 25; laser.SetPoints = 3; laser.EndTime = 123456789L; laser.New = true;
		GameEnvironment.ShipSlots[2].Mod = laser;
		db.CoreList[0].Count = 5; db.CoreList[3].Count = 2;
		db.Dialog[3].DontShow = true; db.Dialog[4].Count = 2;
		db.Tutorials[1].Done = 1;
		db.Stages[1].Mission1[0].Progress = 7; db.Stages[1].Mission3[4].Progress = 3;
		db.Stages[1].type = ChallengeTabType.Hard;
		db.Stages[2].Mission2[0].Progress = 9;
		db.Achievements[2].Progress = 120; db.Achievements[0].Done = true; db.Achievements[0].Send = true;
		db.AdsTime.Current = 2; db.AdsTime.LastShow = new DateTime(2026, 12, 1, 10, 0, 0);
		// Values stored through SaveCript must survive Save and the reboot.
		SKConst.SaveCript(new Dictionary<string, string> { { "MailBox", "gift|2" } });
		GameEnvironment.Save();

		GameRun.Boot(folder);
		db = GameEnvironment.DataBase;
		// The reboot rebuilds the database, so the same empty easy tier is set again before
		// loading. Until LoadGame runs, coins are back at the default 1000.
		db.Stages[2].Mission1 = new MiniMission[0];
		Assert.Equal(1000, GameEnvironment.Coins);
		GameEnvironment.LoadGame();
		Engine.Step(2);

		// Each saved counter must come back unchanged after LoadGame.
		Assert.Equal(new[] { 4321, 77, 999, 42, 123456, 3, 12, 4, 2, 1 }, new[] { GameEnvironment.Coins,
			GameEnvironment.Crystals, GameEnvironment.Scores, GameEnvironment.Energy, GameEnvironment.StartDisable,
			GameEnvironment.Rank, GameEnvironment.KillCount, GameEnvironment.MatchCount, GameEnvironment.HyperCount,
			GameEnvironment.ForgeSkipCount });
		Assert.Equal(3600.5f, GameEnvironment.GameTime);
		Assert.Equal(0.25f, SoundGroup.GetGroup("Music").Volume);
		Assert.Equal(0.75f, SoundGroup.GetGroup("sSFX").Volume);
		Assert.Equal(ShipControlType.Touch, GameEnvironment.ControlType);
		Assert.Equal(1.5f, GameEnvironment.ControlSensitivity);
		Assert.True(GameEnvironment.AcceleratorOn && GameEnvironment.StartRec && GameEnvironment.ForceTouch);
		Assert.False(GameEnvironment.AcceleratorOff);
		Assert.Equal("ru", GameEnvironment.CurrentLng);
		Assert.Equal("Пояс астероидов", GameEnvironment.GetTextValue("Stage_S_01_Title"));
		// Ship 1 was set to Equip, while ship 0 keeps Equiped and ship 2 stays Buy.
		Assert.Equal(new[] { HangarShipStatus.Equiped, HangarShipStatus.Equip, HangarShipStatus.Buy }, GameEnvironment.HShipStatus);
		laser = GameEnvironment.GetMod("LASER 2");
		Assert.Equal("1 25 3 123456789 True", $"{(laser.Enabled ? 1 : 0)} {laser.Points} {laser.SetPoints} {laser.EndTime} {laser.New}");
		Assert.Same(laser, GameEnvironment.ShipSlots[2].Mod);
		Assert.Equal("RAILGUN  2", GameEnvironment.ShipSlots[0].Mod.Name);
		Assert.Equal(new[] { 5, 0, 1, 2 }, db.CoreList.Select(c => c.Count));
		Assert.True(db.Dialog[3].DontShow && db.Achievements[0].Done && db.Achievements[0].Send);
		Assert.Equal(new[] { 2, 1, 7, 3, 9, 120, 2 }, new[] { db.Dialog[4].Count, db.Tutorials[1].Done,
			db.Stages[1].Mission1[0].Progress, db.Stages[1].Mission3[4].Progress, db.Stages[2].Mission2[0].Progress,
			db.Achievements[2].Progress, db.AdsTime.Current });
		Assert.Equal(ChallengeTabType.Hard, db.Stages[1].type);
		Assert.Equal(new DateTime(2026, 12, 1, 10, 0, 0), db.AdsTime.LastShow);
		Assert.Equal("gift|2", SKConst.LoadCript()["MailBox"]);
	}

	[Fact]
	public void ASignedInSaveIsThePlayersSavedGameAndComesBackAfterTheTechReset()
	{
		string folder = GameRun.NewFolder();
		GameRun.Boot(folder);
		SignInToPlayGames();
		GameEnvironment.Coins = 2500;
		GameEnvironment.Save();
		string ini = Path.Combine(Application.persistentDataPath, SKConst.FileName);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayGamesSave_zanachka.bin")));

		// After the reboot, the tech Reset deletes the local file and puts coins back to 1000.
		// LoadGame still brings back 2500 from the saved game and writes it under COINS.
		GameRun.Boot(folder);
		MainMenu.Open();
		GameRun.Press(MainGUI.Instance, "Main Menu/Tech");
		GameRun.Press(MainGUI.Instance.tp, "Reset");
		Assert.False(File.Exists(ini));
		Assert.Equal(1000, GameEnvironment.Coins);

		GameEnvironment.LoadGame();
		Engine.Step(2);
		Assert.Equal(2500, GameEnvironment.Coins);
		Assert.Equal("2500", SKConst.LoadCript()["COINS"]);
	}

	[Fact]
	public void EnergyEarnedWhileAwayIsAddedWhenTheCounterComesBack()
	{
		GameRun.Boot(GameRun.NewFolder());
		MainMenu.Open();
		var counter = UI_Energy.Instance;
		// StartDisable is 1000 seconds ago and energy is 50, and disabling the counter saves
		// ENERGY as 50. Setting Energy to 0 shows that the counter restarts from the saved 50. On
		// enabling, 1000 seconds give 3 points with 100 seconds left over. Energy becomes 53,
		// StartDisable moves to 100 seconds ago, and the timer shows 03:20, the 200 seconds left
		// of a 300 second step.
		GameEnvironment.Energy = 50;
		GameEnvironment.StartDisable = GameEnvironment.NowTime() - 1000;
		counter.gameObject.SetActive(false);
		Assert.Equal(50, SKConst.loadSomeICript("ENERGY"));
		GameEnvironment.Energy = 0;

		counter.gameObject.SetActive(true);
		Assert.Equal(53, GameEnvironment.Energy);
		Assert.InRange(GameEnvironment.NowTime() - GameEnvironment.StartDisable, 100, 101);
		Assert.Contains(counter.Timer.text, new[] { "03:20", "03:19" });
		Assert.Equal("53", counter.Value.text);
	}

	[Fact]
	public void EnergyGrowsOfflineOnlyUpToTheMaximumButKeepsWhatWasAboveIt()
	{
		GameRun.Boot(GameRun.NewFolder());
		MainMenu.Open();
		var counter = UI_Energy.Instance;
		// 3000 seconds away is 10 points at 300 seconds each. From 99, energy rises only to the
		// maximum of 100; from 120 it is kept as it is. At or above the maximum the timer reads
		// 00:00 and its art is hidden.
		foreach (int stored in new[] { 99, 120 })
		{
			GameEnvironment.Energy = stored;
			GameEnvironment.StartDisable = GameEnvironment.NowTime() - 3000;
			counter.gameObject.SetActive(false);
			counter.gameObject.SetActive(true);
			Assert.Equal(Math.Max(stored, 100), GameEnvironment.Energy);
		}
		Engine.Step();
		Assert.Equal("00:00", counter.Timer.text);
		Assert.False(counter.TimerArt.activeSelf);
	}

	[Fact]
	public void TheServerSyncTakesBackWhatItWasSentAndRefusesUnknownKeys()
	{
		GameRun.Boot(GameRun.NewFolder());
		GameEnvironment.Coins = 700; GameEnvironment.Crystals = 15; GameEnvironment.Scores = 300;
		GameEnvironment.KillCount = 9; GameEnvironment.MatchCount = 3; GameEnvironment.InGameTime = 12.5f;
		GameEnvironment.HShipStatus[2] = HangarShipStatus.Equip;
		GameEnvironment.GetMod("SHIELD").Points = 25;
		GameEnvironment.DataBase.CoreList[1].Count = 4;
		// getDicSync gathers the synced values, and getValidKeys lists the only keys the sync
		// accepts.
		var sent = SincServerClass.getDicSync();
		Assert.Equal(new[] { "coins", "crystals", "scores", "killcount", "matchcount", "funtime", "rang", "modlist",
			"corelist", "ships", "missions" }, SincServerClass.getValidKeys());
		Assert.Equal("2;0;1", sent["Ships"]);

		// Every value is then changed, and the sent dictionary is applied with an extra Bogus key.
		// All synced values come back, Bogus is not stored, PayKey stays 0 and COINS is written.
		GameEnvironment.Coins = 1; GameEnvironment.Crystals = 1; GameEnvironment.Scores = 0;
		GameEnvironment.KillCount = 0; GameEnvironment.MatchCount = 0; GameEnvironment.InGameTime = 0;
		GameEnvironment.HShipStatus[2] = HangarShipStatus.Buy;
		GameEnvironment.GetMod("SHIELD").Points = 0;
		GameEnvironment.DataBase.CoreList[1].Count = 0;
		sent["Bogus"] = "5";
		SincServerClass.setDicSync(sent);

		Assert.Equal(new[] { 700, 15, 300, 9, 3, 25, 4 }, new[] { GameEnvironment.Coins, GameEnvironment.Crystals,
			GameEnvironment.Scores, GameEnvironment.KillCount, GameEnvironment.MatchCount,
			GameEnvironment.GetMod("SHIELD").Points, GameEnvironment.DataBase.CoreList[1].Count });
		Assert.Equal(12.5f, GameEnvironment.InGameTime);
		Assert.Equal(HangarShipStatus.Equip, GameEnvironment.HShipStatus[2]);
		Assert.False(SKConst.LoadCript().ContainsKey("Bogus"));
		Assert.Equal(0, SKConst.loadSomeICript(SKConst.PayKey));
		Assert.Equal("700", SKConst.LoadCript()["COINS"]);

		// A partial dictionary with an unknown key sets only the coins, leaves the crystals alone
		// and sets PayKey to 1.
		SincServerClass.setDicSync(new Dictionary<string, string> { { "coins", "5" }, { "vuu", "2" } });
		Assert.Equal(5, GameEnvironment.Coins);
		Assert.Equal(15, GameEnvironment.Crystals);
		Assert.Equal(1, SKConst.loadSomeICript(SKConst.PayKey));
	}

	[Fact]
	public void TheLanguageDropdownRetitlesTheStageButtons()
	{
		GameRun.Boot(GameRun.NewFolder());
		MainMenu.Open();
		var stage = GameEnvironment.DataBase.Stages[0].UI;
		var survival = MainGUI.Instance.transform.Find("Main Menu/Survival").GetComponent<UI_StBtn>();
		GameRun.Press(MainGUI.Instance, "Main Menu/Settings");
		Engine.Step();
		var language = UI_Pnl_Settings.Instance.GetComponentInChildren<UILanguage>();
		Assert.Equal("Asteroid Belt", stage.Title.text);
		Assert.Equal("Survival", survival.Title.text);

		// Choosing entry 1 switches to ru and retitles the stage and Survival buttons at once. An
		// empty code falls back to en, and reopening the dropdown selects entry 0.
		language.List.value = 1;
		Assert.Equal("ru", GameEnvironment.CurrentLng);
		Assert.Equal("Пояс астероидов", stage.Title.text);
		Assert.Equal("Выживание", survival.Title.text);

		GameEnvironment.ChangeLanguage("");
		Assert.Equal("en", GameEnvironment.CurrentLng);
		Assert.Equal("Asteroid Belt", stage.Title.text);
		language.gameObject.SetActive(false);
		language.gameObject.SetActive(true);
		Assert.Equal(0, language.List.value);

		// An unknown code also falls back to en, and a missing key is returned as its own text.
		GameEnvironment.ChangeLanguage("ru");
		GameEnvironment.ChangeLanguage("u");
		Assert.Equal("en", GameEnvironment.CurrentLng);
		Assert.Equal("Survival", survival.Title.text);
		Assert.Equal("No_Such_Key", GameEnvironment.GetTextValue("No_Such_Key"));

		// Switching language after the Survival button is destroyed still retitles the stage,
		// while the destroyed button keeps its old title.
		UnityEngine.Object.Destroy(survival.gameObject);
		Engine.Step();
		language.List.value = 1;
		Assert.Equal("Пояс астероидов", stage.Title.text);
		Assert.Equal("Survival", survival.Title.text);
	}

	[Fact]
	public void TheStageInfoShowsItsMissionTutorialOnlyOnce()
	{
		GameRun.Boot(GameRun.NewFolder());
		MainMenu.Open();
		StageEnviroment.Current = GameEnvironment.DataBase.Stages[0];
		var tutor = GameEnvironment.DataBase.Tutorials.Single(t => t.Id == "MiniMission");
		// Two info windows are opened in turn. Only one click tutorial ever exists and Done stays
		// 1, so the second window does not show it again. Neither window keeps its MiniMTutor
		// child after 1.5 seconds.
		for (int i = 0; i < 2; i++)
		{
			var info = (GameObject)UnityEngine.Object.Instantiate(MainGUI.Instance.StageInfo);
			info.transform.SetParent(MainGUI.Instance.transform);
			info.GetComponent<Canvas>().worldCamera = MainGUI.Instance.UI2Camera;
			info.GetComponent<UI_Wnd_StageInfo>().LevelName = "S_01";
			Engine.RunSeconds(1.5f);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<UI_ClickTutorial>());
			Assert.Equal(1, tutor.Done);
			Assert.Null(info.GetComponentInChildren<MiniMTutor>());
		}
		StageEnviroment.Current = null;
	}

	[Fact]
	public void TheRankFollowsTheDoneMissions()
	{
		GameRun.Boot(GameRun.NewFolder());
		var stages = GameEnvironment.DataBase.Stages;
		// All fifteen of stage 0's missions are done. Eight of stage 1's are past their count,
		// which still counts as done, while stage 2's one short mission does not. That makes 15 +
		// 8 = 23 points: rank 23 / 5 = 4 with 3 left over. Progress asked for rank 2 gives the
		// full 5.
		foreach (var m in stages[0].Mission1.Concat(stages[0].Mission2).Concat(stages[0].Mission3)) m.Progress = m.Count;
		foreach (var m in stages[1].Mission1.Concat(stages[1].Mission2.Take(3))) m.Progress = m.Count + 1;
		stages[2].Mission1[0].Progress = stages[2].Mission1[0].Count - 1;

		Assert.Equal(23, GameEnvironment.CalcRankPoints());
		Assert.Equal(4, GameEnvironment.CalcRank());
		Assert.Equal(3, GameEnvironment.CalcRankProgress(4));
		Assert.Equal(5, GameEnvironment.CalcRankProgress(2));
	}

	[Fact]
	public void MissionsFollowTheRunAndAreBankedAtItsEnd()
	{
		GameRun.Boot(GameRun.NewFolder());
		MainMenu.Open();
		GameEnvironment.ChangeLanguage("ru");
		// Placing S_01EASY starts a run on stage S_01. The kill mission completes at 10, not 9,
		// and its popup text is in the current language, ru.
		StageRun.Place("S_01EASY");
		var stage = StageEnviroment.Current;
		Assert.Equal("S_01", stage.Id);
		var popup = GameGUI.Instance.MissionComplete;
		Assert.False(popup.gameObject.activeSelf);

		StageEnviroment.DestroyEnemy = 9;
		Assert.False(popup.gameObject.activeSelf);
		StageEnviroment.DestroyEnemy = 10;
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("Уничтожь 10 врагов за вылет", popup.Description);
		StageEnviroment.Coins = 30;

		// Fix then UpdateMissionProgress banks the run: the 10 kills and 30 coins land in the easy
		// missions, and one mission counts as done.
		stage.Fix();
		stage.UpdateMissionProgress();
		var easy = stage.Mission1;
		Assert.Equal(new[] { 10, 30, 0, 0, 10 }, easy.Select(m => m.Progress));
		Assert.Equal(1, stage.MissionsProgress());

		// The coins mission counts one run alone: 30 banked and 20 now is not its 50.
		StageRun.Place("S_01EASY");
		StageEnviroment.Coins = 20;
		Assert.False(GameGUI.Instance.MissionComplete.gameObject.activeSelf);

		// A later run with 4 kills brings the fifth mission to 10 + 4 = 14. The kill mission keeps
		// its 10, and the coin mission shows 0.
		StageEnviroment.Reset();
		StageEnviroment.DestroyEnemy = 4;
		stage.Fix();
		stage.UpdateMissionProgress();
		Assert.Equal(new[] { 10, 0, 0, 0, 14 }, easy.Select(m => m.Progress));
	}

	[Fact]
	public void DoneAchievementsAreReportedOnceThePlayerIsSignedIn()
	{
		GameRun.Boot(GameRun.NewFolder());
		var ach = GameEnvironment.DataBase.Achievements;
		StageEnviroment.Reset();
		StageEnviroment.Current = GameEnvironment.DataBase.Stages[0];
		// A won run with 600 kills in 180 seconds marks three achievements done and leaves ach[2]
		// at 500. Nothing is reported before sign-in.
		StageEnviroment.Win = true;
		StageEnviroment.DestroyEnemy = 600;
		StageEnviroment.Time = 180;
		GameEnvironment.CheckStageAchivement();
		Assert.Equal("Hunter Flawless First Victory", string.Join(" ", ach.Where(a => a.Done).Select(a => a.Name)));
		Assert.Equal(500, ach[2].Progress);
		Assert.Empty(UnityEngine.SocialPlatforms.Local.AchievementProgress);

		// After sign-in at rank 1, CheckGlobalAchivement reports progress in percent: 180 of 3600
		// seconds is 5, and 2 of 4 achievements is 50. ach[2], reported at 100, is marked sent,
		// while ach[3] at 5 is not.
		Social.localUser.Authenticate(null);
		GameEnvironment.Rank = 1;
		GameEnvironment.CheckGlobalAchivement();
		var reported = UnityEngine.SocialPlatforms.Local.AchievementProgress;
		Assert.Equal(100, reported[ach[0].GPG_ID]);   // tutorial
		Assert.Equal(100, reported[ach[1].GPG_ID]);   // S_02 open at rank 1
		Assert.Equal(100, reported[ach[2].GPG_ID]);
		Assert.Equal(100, reported[ach[11].GPG_ID]);
		Assert.Equal(5, reported[ach[3].GPG_ID]);     // 180 of 3600 seconds
		Assert.Equal(50, reported[ach[14].GPG_ID]);   // 2 of its 4 listed achievements
		Assert.True(ach[2].Send);
		Assert.False(ach[3].Send);
		StageEnviroment.Current = null;
	}

	[Fact]
	public void SoundsPlayAtTheirGroupsVolumeAndFollowItsChanges()
	{
		GameRun.Boot(GameRun.NewFolder());
		MainMenu.Open();
		Engine.Step(2);
		// The menu theme plays at 0.5 and follows the Music group's volume. The button sound
		// follows the Sfx group, and changing that group leaves the theme alone.
		var theme = MainGUI.Instance.MainSound;
		Assert.True(theme.pAS.isPlaying);
		Assert.Equal(0.5f, theme.pAS.volume);
		SoundGroup.GetGroup("Music").Volume = 0.2f;
		Assert.Equal(0.2f, theme.pAS.volume);

		MainGUI.Instance.ButtonSound.Play();
		var button = UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(s => s.clip && s.clip.name == "Button");
		Assert.True(button.isPlaying);
		Assert.Equal(1f, button.volume);
		GameEnvironment.Sfx.Volume = 0.4f;
		Assert.Equal(0.4f, button.volume, 3);
		Assert.Equal(0.2f, theme.pAS.volume);

		// A sound played in quick repeats rises a step each time, then starts low again after a gap.
		var coin = new GameObject("Coin").AddComponent<PlaySound>();
		// Three quick plays with AdditivPitch 0.1 raise the pitch from 1 to 1.3, and after four
		// seconds the next play starts at 1 again. PlayOnStart is off, so only the loop's plays
		// count.
		coin.Sound = new[] { new AudioClip() };
		coin.AdditivPitch = 0.1f;
		coin.PlayOnStart = false;
		Engine.Step();
		for (int i = 0; i < 3; i++) coin.Play();
		Assert.Equal(1.3f, coin.pAS.pitch, 3);
		Engine.RunSeconds(4);
		coin.Play();
		Assert.Equal(1f, coin.pAS.pitch);
	}
}
