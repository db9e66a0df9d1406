/*
 * A debug panel that shows the screen size and the pressure of the first touch, and offers buttons
 * that rewrite game state held in GameEnvironment: currency, energy, unlocked stages and
 * modifiers, and a full progress wipe. The static flags OnAppPause, OnAppFocus and AllWin outlive
 * the panel, so Start copies them into the toggles and each toggle handler copies its value back.
 * OnGUI adds an immediate-mode button that shows or hides a window drawn by logWin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;
using IniZone;

public class UI_TechPanel : MonoBehaviour
{
	public Text SSize;
	public Text Touch;
	public Toggle OnP;
	public Toggle OnF;
	public Toggle Win;

	bool showLog = false;
	
	/// <summary>
	/// Static, so the value survives the panel being hidden or rebuilt and can be read from other
	/// code.
	/// </summary>
	internal static bool OnAppPause = false;
	internal static bool OnAppFocus = false;

	public static bool AllWin = false;

	public void Start ()
	{
		SSize.text = "Экран "+Screen.width.ToString()+" х "+Screen.height.ToString();
		OnP.isOn = OnAppPause;
		OnF.isOn = OnAppFocus;
		Win.isOn = AllWin;
	}

	public void Update()
	{
		if(Input.touchCount>0)
		{
			Touch.text = "Pressure = "+Input.GetTouch(0).pressure.ToString();
		}
		else
		{
			Touch.text = "No touch";
		}
	}

	public void AddCoins()
	{
		GameEnvironment.Coins = 1000000;
	}

	public void SetCrystal()
	{
		GameEnvironment.Crystals = 1000;
	}

	public void SetEnergy()
	{
		GameEnvironment.Energy = 100;
	}

	public void Reset()
	{
		// The save file is deleted and the loaded flag cleared before Load, and every assignment
		// after Load overwrites what Load produced, so this order matters.
		IniFile.DeleteFile ("zanachka.ini");
		GameEnvironment.loaded = false;
		GameEnvironment.Load ();
		GameEnvironment.isFirstStart = false;

		GameEnvironment.HyperCount = 0;

		GameEnvironment.StartDisable = GameEnvironment.NowTime();

		GameEnvironment.ResetMissions();
		
		GameEnvironment.CurrentShip = (GameObject)Resources.Load (GameEnvironment.DataBase.StartShip [0]);
		
		GameEnvironment.AddModsForShip (GameEnvironment.CurrentShip, 0);
		
		// The first ship becomes equipped and the next two purchasable; HShipStatus needs at least
		// three entries or indexing throws.
		GameEnvironment.HShipStatus [0] = HangarShipStatus.Equiped;
		GameEnvironment.HShipStatus [1] = HangarShipStatus.Buy;
		GameEnvironment.HShipStatus [2] = HangarShipStatus.Buy;
		
		foreach (Modificator mod in GameEnvironment.DataBase.ModList) {
			mod.Enabled = false;
			mod.New = false;
			mod.Points = 0;
			mod.SetPoints = 0;
		}
		
		foreach(CoreModificator mod in GameEnvironment.DataBase.CoreList)
		{
			mod.Count = 0;
		}
		
		foreach (var item in GameEnvironment.DataBase.Dialog) {
			item.DontShow = false;
			item.Count = 0;
		}
		
		foreach (Achievement ach in GameEnvironment.DataBase.Achievements) {
			ach.Done = false;
			ach.Progress = 0;
			ach.Send = false;
		}

		foreach (StageInfoData stg in GameEnvironment.DataBase.Stages) {
			stg.type = ChallengeTabType.Easy;
		}

		// Game Center achievements are reset only on iOS, with no completion callback.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			GameCenterPlatform.ResetAllAchievements(null);
		}

		// All PlayerPrefs keys are cleared last, after the in-memory state is rewritten.
		PlayerPrefs.DeleteAll();
	}

	public void close()
	{
		// The main GUI is refreshed before the panel hides, so values changed here appear at once.
		MainGUI.Instance.UpdateData();
		this.gameObject.SetActive(false);

	}

	public void send()
	{
		string id = GameEnvironment.DataBase.Achievements[0].ID;
	}

	public void UnlockStages()
	{
		GameEnvironment.UnlockStages = true;
		
		foreach(StageInfoData item in GameEnvironment.DataBase.Stages)
		{
			// Only stages whose UI reference is set refresh their lock display; the rest pick up
			// UnlockStages when their UI is built.
			if(item.UI)
			{
				item.UI.LockUnLock();
			}
		}
	}

	public void AllMod()
	{
		foreach(Modificator mod in GameEnvironment.DataBase.ModList)
		{
			BoxTrophy.SetupModeOnShip(mod);
		}
		
		foreach(CoreModificator mod in GameEnvironment.DataBase.CoreList)
		{
			// Every core modifier count is set to 999.
			mod.Count = 999;
		}
	}

	public void UnloadRes()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public void f1()
	{
	}

	public void f2()
	{
		// The language goes back to the device default and is applied again.
		GameEnvironment.CurrentLng = GameEnvironment.DefaultLanguage();
		GameEnvironment.ChangeLanguage(GameEnvironment.CurrentLng);
	}

	public void OnPauseCh()
	{
		OnAppPause = OnP.isOn;
	}

	public void OnFocuseCh()
	{
		OnAppFocus = OnF.isOn;
	}


	#region Log
	
	public void OnGUI()
	{
		// The 450-pixel gap pushes the button down the screen.
		GUILayout.Space (450);
		if (GUILayout.Button("ИСТОРИЯ")) {
			showLog = !showLog;
		}
		if (showLog) {
			// The window uses id 1 and a 400 by 400 rect at the top-left corner.
			GUI.Window (1, new Rect (0, 0, 400, 400), logWin, "История");
		}
	}
	
	private void logWin(int id)
	{
	}
	#endregion

	public void AddSession()
	{
	}

	public void onWin()
	{
		AllWin = Win.isOn;
	}

	public void AddWin()
	{
	}
}
