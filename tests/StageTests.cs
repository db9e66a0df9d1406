/*
 * Plays the first stage through the real game flow. Fly boots a save folder, opens the menu, sets
 * the control scheme and marks every tutorial done unless one is wanted. It then places the level
 * and returns the ship singleton. Tests simulate a finger with Engine.SetMouse, advance frames or
 * seconds, and read ship, GUI and StageEnviroment state; enemies, bonuses and panels are spawned
 * from Resources at the ship or on the stage canvas. ResultsOpen finds the results panel by its
 * prefab name, and Errors captures Console.Error around an action to look for exceptions.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
	// A run of the first stage; the ship tutorial is taken as seen unless asked for.
	static ShipContol Fly(ShipControlType control = ShipControlType.Relative, bool tutorial = false, string level = "S_01EASY", string folder = null)
	{
		GameRun.Boot(folder ?? GameRun.NewFolder());
		MainMenu.Open();
		GameEnvironment.ControlType = control;
		// Setting Done to Count marks each tutorial as fully seen.
		if (!tutorial) foreach (TutorInfo t in GameEnvironment.DataBase.Tutorials) t.Done = t.Count;
		StageRun.Place(level);
		return ShipContol.Instance;
	}

	static bool ResultsOpen()
	{
		string name = GameSettings.Instance.FinalCheck.name;
		// Passing true includes inactive children, and StartsWith accepts any suffix after
		// (Clone).
		return GameGUI.Instance.GetComponentsInChildren<Transform>(true).Any(t => t.name.StartsWith(name + "(Clone)"));
	}

	// A stage object placed where the ship flies.
	static GameObject Put(string prefab, ShipContol ship)
	{
		// Placed at the ship's position, so it collides within the next frames.
		return (GameObject)Object.Instantiate(Resources.Load(prefab), ship.transform.position, Quaternion.identity);
	}

	static void Ram(ShipContol ship, float melee)
	{
		// A gunship whose melee damage can be raised high enough to kill in one ram, as with 1000.
		Put("Enemies/Gunship", ship).GetComponent<NPCControl>().MeleeDamage = melee;
	}

	static void Ball(ShipContol ship, string color)
	{
		Put("Bonuses/Orb " + color, ship);
		// Two frames let the pickup register.
		Engine.Step(2);
	}

	static void Finger(float x, float y, bool down = true)
	{
		// Coordinates are screen pixels; the tests treat the screen as 1080×1920, so (540, 960) is
		// its centre.
		Engine.SetMouse(new Vector3(x, y, 0), down);
	}

	// A panel that the stage's scene holds on its canvas.
	static GameObject Panel(string prefab)
	{
		// Parented to the stage canvas, like the scene's own panels.
		return (GameObject)Object.Instantiate(Resources.Load(prefab), GameGUI.Instance.transform);
	}

	// What the engine reports as errors while the action runs.
	static string Errors(System.Action act)
	{
		var log = new StringWriter();
		TextWriter err = System.Console.Error;
		System.Console.SetError(log);
		// The redirect is restored in finally even when the action throws.
		try { act(); }
		finally { System.Console.SetError(err); }
		return log.ToString();
	}

	[Fact]
	public void TheRunStartsWithTheShipTheHudTheCountdownAndTheTutorialOnce()
	{
		var ship = Fly(tutorial: true);
		Assert.Equal(0f, ship.transform.position.x);
		// The ship starts at x 0 and z just above −5.
		Assert.InRange(ship.transform.position.z, -5f, -4.9f);
		Assert.Equal(ship.TekHealth(), ship._health);
		// A new ship has a 55 shield, and both HUD bars start full.
		Assert.Equal(55f, ship.Shild);
		Assert.Equal(ship.Shild, ship._shild);
		Assert.Equal(1f, GameGUI.Instance.UI_HP.fillAmount);
		Assert.Equal(1f, GameGUI.Instance.UI_HPShild.fillAmount);
		Assert.Equal("S_01", StageEnviroment.Current.Id);

		var count = Object.FindObjectOfType<UI_Pnl_StartGame>();
		Engine.RunSeconds(0.6f);
		// The countdown sounds play in order: at 0.6 s only Three is playing.
		Assert.True(count.Three.pAS.isPlaying);
		Assert.False(count.Two.pAS.isPlaying);

		// The tutorial holds the game until a touch once its time has run.
		Engine.RunSeconds(2.5f);
		// By 3.1 s the tutorial has paused the game at timeScale 0, and Go has not yet played.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameGUI.isPaused);
		Assert.True(Object.FindObjectOfType<UI_ShipTuturial>().Obj.activeSelf);
		Assert.False(count.Go.pAS.isPlaying);
		// A touch dismisses the tutorial and restores time; Go plays within the next three
		// seconds.
		Finger(540, 960);
		Engine.Step(2);
		Assert.Null(Object.FindObjectOfType<UI_ShipTuturial>());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameGUI.isPaused);
		Engine.RunSeconds(3);
		Assert.True(count.Go.pAS.isPlaying);

		Finger(540, 960, false);
		// The old ship's specials are switched off before the ship lets go of its instance.
		Assert.DoesNotContain("Exception", Errors(() => StageRun.Place("S_01EASY")));
		// Placing the stage again does not bring the tutorial back.
		Assert.Null(Object.FindObjectOfType<UI_ShipTuturial>());
	}

	[Fact]
	public void TheShipFollowsTheFingerInsideTheScreen()
	{
		var ship = Fly(ShipControlType.Touch);
		var cam = CameraSlider.Instance;
		// The finger is at the bottom-right corner.
		Finger(1080, 0);
		Engine.Step(10);
		// localEulerAngles wraps a negative z roll into 180–360, so a value above 180 means a
		// negative roll.
		Assert.True(ship.transform.localEulerAngles.z > 180f, "banks right");
		Engine.RunSeconds(3);
		// The ship keeps above the finger: from the bottom edge it stays on screen.
		Assert.InRange(ship.transform.position.x, cam.ScreenBorderRight - 0.5f, cam.ScreenBorderRight + 0.01f);
		Assert.InRange(ship.transform.position.z, cam.ScreenBorderDown + 1f, cam.ScreenBorderDown + 6f);
		// Past the top edge the ship is held at the border.
		Finger(540, 1920);
		Engine.RunSeconds(3);
		// z stays within half a unit below the top border and never goes past it.
		Assert.InRange(ship.transform.position.z, cam.ScreenBorderUp - 0.5f, cam.ScreenBorderUp);
	}

	[Fact]
	public void RelativeControlMovesByTheDragScaledBySensitivity()
	{
		var ship = Fly();
		GameEnvironment.ControlSensitivity = 0.5f;
		var cam = Camera.main;
		Vector3 start = cam.WorldToScreenPoint(ship.transform.position);
		Finger(540, 960);
		// The first frame with the finger down sets the drag origin; the 50 px move arrives on the
		// next frame.
		Engine.Step();
		Finger(590, 960);
		Engine.Step();
		// A second lets the ship finish moving toward its target.
		Engine.RunSeconds(1);
		// 50 px of drag at 3 (ship) x 0.5 x 2 (setting) = 150 px.
		Assert.InRange(cam.WorldToScreenPoint(ship.transform.position).x - start.x, 140f, 160f);
	}

	[Fact]
	public void LiftingTheFingerStopsTimeAndShowsTheButtonsTouchResumes()
	{
		Fly();
		var pauseButton = GameGUI.Instance.GetComponent<TapControl>().PauseButton;
		Finger(540, 960);
		Engine.Step(2);
		Finger(540, 960, false);
		// Half a second after lifting, time runs at half speed and the boost buttons show; four
		// seconds later time stops and the pause button appears.
		Engine.RunSeconds(0.5f);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(GameGUI.Instance.BoostButtons.gameObject.activeSelf);
		Engine.RunSeconds(4);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(pauseButton.activeSelf);
		// Touching again restores full speed and hides the pause button.
		Finger(540, 960);
		Engine.Step(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(pauseButton.activeSelf);
	}

	[Fact]
	public void TheChosenControlSchemeIsSaved()
	{
		string folder = GameRun.NewFolder();
		Fly(folder: folder);
		var select = Panel("Stage/Control Type");
		Engine.Step();
		Assert.True(GameGUI.isPaused);
		Assert.Equal(0f, Time.timeScale);
		// Choosing a scheme unpauses at once, and the panel is gone after about a second.
		GameRun.Press(select.transform, "Touch");
		Assert.False(GameGUI.isPaused);
		Engine.RunSeconds(1.1f);
		Assert.True(select == null);
		Application.Quit();

		// Rebooting the same folder shows that the choice was saved.
		GameRun.Boot(folder);
		MainMenu.Open();
		Engine.Step(5);
		Assert.Equal(ShipControlType.Touch, GameEnvironment.ControlType);
	}

	[Fact]
	public void DamageTakesTheShieldFirstThenTheHullAndTheShieldComesBack()
	{
		var ship = Fly();
		float hull = ship._health;
		var enemy = Put("Enemies/Gunship", ship);
		Engine.Step(2);
		// One ram takes 30 from the 55 shield (55 → 25) and leaves the hull untouched; the enemy
		// dies and is counted.
		Assert.Equal(25f, ship._shild);
		Assert.Equal(hull, ship._health);
		Assert.True(enemy == null, "the rammed enemy dies");
		Assert.Equal(1, StageEnviroment.DestroyEnemy);

		var crate = Put("Bonuses/Crate", ship).GetComponent<CrateBonus>();
		crate.NotUseRespOnStart = true;
		Engine.Step(2);
		// The crate takes 20 more (25 → 5) and is destroyed itself.
		Assert.Equal(5f, ship._shild);
		Assert.True(crate.Health <= 0);

		Put("Enemies/Gunship", ship);
		Engine.Step(2);
		Assert.Equal(0f, ship._shild);
		// The third hit of 30 spends the last 5 of shield, and the remaining 25 come off the hull.
		Assert.Equal(hull - 25, ship._health);

		// Two seconds later the shield is recharging while the hull stays damaged.
		Engine.RunSeconds(2);
		Assert.True(ship._shild > 0);
		Assert.Equal(hull - 25, ship._health);
	}

	[Fact]
	public void TheShipDiesIsRevivedOnceThenTheRunEndsLost()
	{
		var ship = Fly();
		Finger(540, 960);
		Engine.Step();
		Finger(640, 960);
		Engine.RunSeconds(0.5f);
		Assert.True(ship.transform.position.x > 1f);

		Ram(ship, 1000);
		Engine.RunSeconds(1);
		var revive = GameGUI.Instance.Revive;
		Assert.True(revive.gameObject.activeSelf);
		Assert.False(ship.gameObject.activeSelf);
		// The first revive costs 1000 coins, the whole starting balance.
		Assert.Equal("1000", revive.Price.text);
		GameRun.Press(revive, "Accept");
		Engine.Step(2);
		Assert.True(ship.gameObject.activeSelf);
		Assert.Equal(ship.Health, ship._health);
		Assert.Equal(ship.Shild, ship._shild);
		Assert.Equal(0, GameEnvironment.Coins);
		Assert.Equal(1, StageEnviroment.Reviv);
		// IDDQD is set after the revive and cleared within six seconds; the second death gets no
		// offer and ends the run.
		Assert.True(ship.IDDQD);
		Engine.RunSeconds(6);
		Assert.False(ship.IDDQD);
		Ram(ship, 1000);
		Engine.RunSeconds(5);
		Assert.False(revive.gameObject.activeSelf);
		Assert.Equal(2, StageEnviroment.Die);
		Assert.True(StageEnviroment.Lose);
		Assert.False(StageEnviroment.Win);
		Assert.False(CameraSlider.isGameOver);
		Assert.True(ResultsOpen());
	}

	[Fact]
	public void RefusingTheReviveEndsTheRun()
	{
		var ship = Fly();
		Ram(ship, 1000);
		Engine.RunSeconds(1);
		// The results panel waits for the revive choice.
		Assert.False(ResultsOpen());
		GameRun.Press(GameGUI.Instance.Revive, "Refuse");
		Engine.RunSeconds(4);
		Assert.False(ship.gameObject.activeSelf);
		// Refusing spends nothing and counts no revive.
		Assert.Equal(1000, GameEnvironment.Coins);
		Assert.Equal(0, StageEnviroment.Reviv);
		Assert.True(StageEnviroment.Lose);
		Assert.True(ResultsOpen());
	}

	[Fact]
	public void InSurvivalEveryDeathOffersARevive()
	{
		var ship = Fly(level: "Survival");
		GameEnvironment.Coins = 5000;
		Ram(ship, 1000);
		Engine.RunSeconds(1);
		GameGUI.Instance.Revive.Accept();
		Engine.RunSeconds(6);
		Ram(ship, 1000);
		Engine.RunSeconds(1);
		// Even after one revive, a second death still shows the offer.
		Assert.True(GameGUI.Instance.Revive.gameObject.activeSelf);
		Assert.Equal(2, StageEnviroment.Die);
	}

	[Fact]
	public void PauseStopsTimeItsSettingsReachTheShipAndBackClosesIt()
	{
		var ship = Fly();
		Finger(540, 960);
		Engine.Step(2);
		Finger(540, 960, false);
		Engine.RunSeconds(2);
		var tap = GameGUI.Instance.GetComponent<TapControl>();
		tap.PauseButton.GetComponent<Button>().onClick.Invoke();
		var pause = Object.FindObjectOfType<UI_Pnl_Pause>();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameGUI.isPaused);
		Assert.False(GameGUI.Instance.PauseArt.activeSelf);
		Assert.True(pause.Relativ.isOn);
		Assert.False(pause.Folow.isOn);

		pause.Folow.isOn = true;
		pause.Sensitivity.value = 80;
		// Settings reach GameEnvironment at once (slider 80 → 0.8), but the ship keeps Relative
		// until the panel closes.
		Assert.Equal(ShipControlType.Touch, GameEnvironment.ControlType);
		Assert.Equal(0.8f, GameEnvironment.ControlSensitivity, 3);
		Assert.Equal(ShipControlType.Relative, ship.ControlType);
		// This device has no force touch, so turning it on is refused.
		pause.Touch3D_On.isOn = true;
		Assert.False(GameEnvironment.ForceTouch);
		// The off toggle is put back on when on is refused.
		Assert.True(pause.Touch3D_Off.isOn);

		// Escape closes the panel like Back, and the ship then takes the Touch scheme.
		Engine.SetKey(KeyCode.Escape, true);
		Engine.Step(2);
		Engine.SetKey(KeyCode.Escape, false);
		Assert.True(pause == null);
		Assert.False(GameGUI.isPaused);
		Assert.True(GameGUI.Instance.PauseArt.activeSelf);
		Assert.Equal(ShipControlType.Touch, ship.ControlType);
		Finger(540, 960);
		Engine.Step(2);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MenuInThePauseQuitsTheRun()
	{
		var ship = Fly();
		GameGUI.Instance.Pause();
		GameRun.Press(Object.FindObjectOfType<UI_Pnl_Pause>(), "Menu");
		Engine.RunSeconds(5);
		// Leaving through Menu suppresses dialogs and the revive offer, ends the run as lost and
		// opens the results.
		Assert.True(UI_ShowDialog.NotShow);
		Assert.False(GameGUI.Instance.Revive.gameObject.activeSelf);
		Assert.True(StageEnviroment.Lose);
		Assert.True(ResultsOpen());
	}

	[Fact]
	public void TheStageTimerCountsDownTicksAndAsksForTheDialogWhenNotWon()
	{
		Fly();
		var timer = ((GameObject)Object.Instantiate(Resources.Load("Stage/Timer"), GameGUI.Instance.transform)).GetComponent<UI_Pnl_Timer>();
		Engine.RunSeconds(20);
		// The readings fit a countdown of about 30 s: 10 at 20 s, a big 3 at 26.5 s, and gone by
		// 30.5 s.
		Assert.Equal("10", timer.Second.text);
		Assert.False(timer.Big.activeSelf);
		Engine.RunSeconds(6.5f);
		Assert.True(timer.Big.activeSelf);
		Assert.Equal("3", timer.BigSecond.text);
		Assert.True(timer.TickSound.pAS.isPlaying);
		Engine.RunSeconds(4);
		Assert.True(timer == null);
		var dialog = GameGUI.Instance.GetComponentInChildren<ShowDialog>();
		// The finished timer leaves a ShowDialog; three seconds later the dialog panel shows that
		// same replica id.
		Assert.Equal("d27", dialog.ReplicaId);
		Engine.RunSeconds(3);
		Assert.Equal("d27", Object.FindObjectOfType<UI_ShowDialog>().Replica.ReplicID);
	}

	[Fact]
	public void AMissionDoneInTheRunShowsItsBanner()
	{
		Fly();
		var banner = GameGUI.Instance.MissionComplete;
		// The banner appears between 59 and 61 s and is gone four seconds later.
		Engine.RunSeconds(59);
		Assert.False(banner.gameObject.activeSelf);
		Engine.RunSeconds(2);
		Assert.True(banner.gameObject.activeSelf);
		// Its text is the description of entry 2 in the stage's Mission1 list.
		Assert.Equal(StageEnviroment.Current.Mission1[2].GetDescription(), banner.DescTxt.text);
		Engine.RunSeconds(4);
		Assert.False(banner.gameObject.activeSelf);
	}

	[Fact]
	public void SmallPanelsCloseTheWinPanelAndTheGoodBadHold()
	{
		Fly();
		var win = Panel("Stage/Win");
		Engine.Step();
		Assert.Same(win.GetComponent<UI_Pnl_win>(), UI_Pnl_win.Instance);
		GameRun.Press(win.transform, "Close");

		// The Good Bad panel holds the game paused for about a second, then destroys itself and
		// restores time.
		var gb = Panel("Stage/Good Bad");
		Finger(540, 960);
		Engine.RunSeconds(1);
		Assert.True(win == null);
		// Instance is cleared once the win panel is destroyed.
		Assert.Null(UI_Pnl_win.Instance);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameGUI.isPaused);
		Engine.RunSeconds(1.5f);
		Assert.True(gb == null);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameGUI.isPaused);
	}

	[Fact]
	public void ThreeBallsOfOneColourGiveTheirChargeAMismatchClears()
	{
		var ship = Fly();
		var slots = GameGUI.Instance.CollectSlots;
		Ball(ship, "Green");
		Ball(ship, "Green");
		// The second green ball occupies the second slot.
		Assert.Equal(1, slots.GetChild(1).childCount);
		Ball(ship, "Green");
		Engine.RunSeconds(0.3f);
		Assert.Equal(3, StageEnviroment.GreenBall);
		Assert.Equal(1, ShipContol.GreenActive);
		Assert.True(GameGUI.Instance.OrbGreenReady.activeSelf);
		Assert.True(UI_Pnl_Pointer.Instance.Green.activeSelf);
		// A matched three leaves every slot empty.
		for (int i = 0; i < 3; i++) Assert.Equal(0, slots.GetChild(i).childCount);

		Ball(ship, "Red");
		Ball(ship, "Yellow");
		for (int i = 0; i < 3; i++) Assert.Equal(0, slots.GetChild(i).childCount);
		// Red then Yellow is a mismatch: the slots empty and neither charge activates.
		Assert.Equal(0, ShipContol.RedActive + ShipContol.YellowActive);
	}

	[Fact]
	public void AWonRunEndsAfterTheCoinFountain()
	{
		var ship = Fly();
		StageEnviroment.Win = true;
		Engine.Step(2);
		// Setting Win starts the coin fountain and makes the ship invulnerable; the results open
		// only after about 3.5 s.
		Assert.True(FontainOfCoins.isWork);
		Assert.True(ship.IDDQD);
		Assert.False(ResultsOpen());
		Engine.RunSeconds(1);
		Assert.NotEmpty(Object.FindObjectsOfType<CoinBonus>());
		Engine.RunSeconds(2.5f);
		Assert.True(ResultsOpen());
		Assert.False(StageEnviroment.Lose);
	}

	[Fact]
	public void AWonRunGetsNoTimeUpDialog()
	{
		Fly();
		StageEnviroment.Win = true;
		var timer = ((GameObject)Object.Instantiate(Resources.Load("Stage/Timer"), GameGUI.Instance.transform)).GetComponent<UI_Pnl_Timer>();
		// Counter 1 makes the timer end within the two seconds, and a won run requests no dialog.
		timer.Counter = 1;
		Engine.RunSeconds(2);
		Assert.True(timer == null);
		Assert.Null(GameGUI.Instance.GetComponentInChildren<ShowDialog>());
	}

	[Fact]
	public void TheStageEndStopsTheShipAndOpensTheResults()
	{
		var ship = Fly();
		Object.Instantiate(Resources.Load("Stage/Stage End"));
		Engine.Step(2);
		Assert.True(ResultsOpen());
		// Control is switched to Non and the boost buttons hide, while time is left at normal
		// speed.
		Assert.Equal(ShipControlType.Non, ship.ControlType);
		Assert.False(GameGUI.Instance.BoostButtons.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void QuittingWhileTheHullFlashesSilencesTheGunsAtOnce()
	{
		var ship = Fly();
		var guns = ship.GetComponentsInChildren<Turret>();
		// With the shield at 0, the single point of damage lands on the hull.
		ship._shild = 0;
		ship.DoDamage(new DmgPar(1, ship.transform.position));
		GameGUI.Instance.Pause();
		GameRun.Press(Object.FindObjectOfType<UI_Pnl_Pause>(), "Menu");
		// Each of the twenty frames after quitting is checked on its own.
		for (int i = 0; i < 20; i++)
		{
			Engine.Step();
			// A shot leaving a gun is still within half a metre of it.
			Assert.DoesNotContain(Object.FindObjectsOfType<Bullet>(), b => b.gameObject.activeInHierarchy && b.trt && b.trt.IsPlayer
				&& guns.Any(g => (g.transform.position - b.transform.position).magnitude < 0.6f));
		}
		// By the end the ship is deactivated.
		Assert.False(ship.gameObject.activeSelf);
	}
}
