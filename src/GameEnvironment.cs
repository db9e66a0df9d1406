/*
 * Keeps the game's shared state in static fields and moves it to and from storage. Load runs once
 * at startup: it reads the database prefab from Resources, clones the slots of the three start
 * ships into one nine-entry ShipSlots array, and applies defaults. LoadGame later overwrites those
 * values from the saved parameter dictionary. Save flattens the same state back into string keys,
 * with each list written as '|'-separated values in database order. Currency properties, energy
 * timing, rank math, language choice and achievement checks all read and write these shared
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.Purchasing;

public class GameEnvironment 
{
	public static long SaleTimer = 0;
	public static bool UnlockStages = false;
	public static float InGameTime = 0;

	private static int    coins   = 0;
	private static int    crystals= 0;
	public static int     Scores  = 0; 
	private static int    energy  = 0; 
	public static int     Rank    = 0;
	public static int     KillCount = 0;

	public static float   GameTime = 0; 

    public static int CoinsForRevivAds = 1000;
					
	/// <summary>
	/// GameDB component taken from the "Game DataBase" prefab in Resources; almost every method
	/// below indexes into its lists and expects it to be set.
	/// </summary>
	public static GameDB  DataBase;  
	
	//
	// вспомогательные переменные
	//
	public static Dictionary<string, int[]> MissionProgress; 
	/// <summary>
	/// Energy timing mark in NowTime seconds; saved under the key "DATA_EXIT".
	/// </summary>
	public static int     StartDisable = 0; 
	public static StageInfoData MenuActiveStage;

	public static string  CurrentLng;
	public static LanguageManager Translator;	
	public static bool DistanceBoost = false;
	public static bool Magnet = false;
	public static bool GreenBonus = false;
	public static bool YellowBonus = false;

    public static bool IsMan = true;

	public static float   MusicVolume = 0.5f;
	public static float   SFXVolume = 1f;
	public static  ShipControlType ControlType;
	public static bool AcceleratorOn;
	public static bool AcceleratorOff;
    public static bool   StartRec = false;
	
	public static SoundGroup Music;
	public static SoundGroup Sfx;
	public static SoundGroup SuperSfx;

	public static GameObject CurrentShip;
	/// <summary>
	/// One status per entry of DataBase.StartShip; UpdateData treats the Equiped one as the current
	/// ship.
	/// </summary>
	public static HangarShipStatus[]  HShipStatus;
	/// <summary>
	/// Nine slots, three per ship in StartShip order: ship i owns indices i*3 to i*3+2.
	/// </summary>
	public static ModSlot[]   ShipSlots;
	public static int ForgeSkipCount;

    static List<GameObject> NoMiss = new List<GameObject>();

	public static bool isFirstStart;
	public static bool RedBonus;
	public static bool ForceTouch;
	/// <summary>
	/// Mission points needed per rank; CalcRank and CalcRankProgress divide and scale by it, so it
	/// must not be zero.
	/// </summary>
	public static int PointOnRank = 5;

	/// <summary>
	/// Set on the first Load call, so any later call leaves the current state untouched.
	/// </summary>
	static internal bool loaded = false;
	static internal float ControlSensitivity;
	static internal int MatchCount;
	static internal int HyperCount;

    /// <summary>
    /// Linear search that returns the first dialog entry with a matching ReplicID, or null if there
    /// is none.
    /// </summary>
    internal static DialogReplica GetDialogReplica(string replicaId)
    {
		foreach (var item in DataBase.Dialog) {
			if(item.ReplicID == replicaId)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Spawns a copy of Pref as a sibling of tr and copies tr's layout onto it, so the effect sits
	/// exactly over tr. Both transforms must be RectTransforms for the casts below. A missing
	/// prefab returns null and instantiates nothing.
	/// </summary>
	public static GameObject Instantiate_IAP_FX(GameObject Pref,Transform tr)
	{
		if(!Pref)
			return null;

		GameObject FX = MonoBehaviour.Instantiate(Pref);
		// The local values copied next are set after parenting, so they are measured in the same
		// parent space as tr's own values.
		FX.transform.SetParent(tr.parent, true);
		FX.transform.localScale = tr.localScale;
		FX.transform.localPosition = tr.localPosition;
		FX.transform.right = tr.right;
		FX.transform.up = tr.up;
		((RectTransform)FX.transform).anchoredPosition  =((RectTransform)tr).anchoredPosition;
		((RectTransform)FX.transform).pivot  =((RectTransform)tr).pivot;
		((RectTransform)FX.transform).sizeDelta = ((RectTransform)tr).sizeDelta;
		((RectTransform)FX.transform).anchorMax  =((RectTransform)tr).anchorMax;
		((RectTransform)FX.transform).anchorMin  =((RectTransform)tr).anchorMin;

		return FX;
	}

	public static int Coins 
	{ 
		get{return coins;}
		set
		{
			// Only a decrease triggers the top-panel effect; increases and equal values assign
			// silently. The same rule applies to Crystals and Energy. The effect refreshes the menu,
			// so the new value is in place first.
			int old = coins;
			coins = value;
			if(old>value)
				UI_Pnl_Top.CoinsGreenShow();
		}
	}

	/// <summary>
	/// The change goes through the property, so a negative count shows the decrease effect. It is
	/// saved only while a MainGUI instance exists; otherwise it stays in memory until the next
	/// Save.
	/// </summary>
	public static void AddCrystals(int count)
	{
		Crystals+=count;
		if(MainGUI.Instance)
			Save();
	}

	public static void AddCoins(int count)
	{
		Coins+=count;
		if(MainGUI.Instance)
			Save();
	}

	/// <summary>
	/// The rank value indexes DataBase.Rank directly, so it must lie within that array.
	/// </summary>
	internal static Sprite GetShevron(int currentRank)
	{
		return DataBase.Rank[currentRank].Shevron;
	}

	/// <summary>
	/// Unlike Coins, the effect fires before the assignment, so during that call crystals still
	/// holds the old value.
	/// </summary>
	public static int Crystals
	{ 
		get{return crystals;}
		set
		{
			if(crystals>value)
				UI_Pnl_Top.CrystalGreenShow();
			crystals = value;
		}
	}

	/// <summary>
	/// Returns true at the first mod flagged New.
	/// </summary>
	internal static bool HasNewMods()
	{
		foreach (var mod in  DataBase.ModList) {
			if(mod.New)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Same ordering as Crystals: the effect runs while energy still holds the old value.
	/// </summary>
	public static int Energy 
	{ 
		get{return energy;}
		set
		{
			if(energy>value)
				UI_Pnl_Top.EnergyGreenShow();
			energy = value;
		}
	}

	[RuntimeInitializeOnLoadMethod]
	public static void Load ()
	{
		if(loaded)
			return;
		loaded = true;

		// The sale timer is read from PlayerPrefs, not from the save dictionary; a missing key
		// parses as 0.
		SaleTimer = long.Parse(PlayerPrefs.GetString("SaleTimer","0"));
		// The key is read before it is written, so isFirstStart is true only on the first launch
		// that reaches this point.
		isFirstStart = !PlayerPrefs.HasKey("NotFirstStart");
		PlayerPrefs.SetInt("NotFirstStart",1);
		CheckInternet.getInternetConnect();
		// The mail list exists from boot on, so the menu's mailbox can load the saved mail into it.
		UI_MailBox.Init();

		Translator = LanguageManager.Instance;
		if (Translator != null)
		{
			UnityEngine.Object.DontDestroyOnLoad(Translator);
		}
		else
		{
			Debug.Log("Translator is null");
		}

		var go = (GameObject)Resources.Load("Game DataBase");
		if(go)
		{
			DataBase = go.GetComponent<GameDB>();
		}
		else
		{
			Debug.Log("Androd OS don't give me my Resources!!!!!! go == null!");
		}

		// ShipSlots holds the objects returned by Clone on each start ship's prefab slots;
		// AddModsForShip later puts these same objects back into a prefab's Slots.
		HShipStatus = new HangarShipStatus[3];
		ShipSlots = new ModSlot[9];
		int cnt = 0;
		for (int i = 0; i < 3; i++) 
		{
			var ship = ((GameObject)Resources.Load(DataBase.StartShip[i])).GetComponent<ShipContol>();
			ShipSlots[cnt] = ship.Slots[0].Clone();
			ShipSlots[cnt+1] = ship.Slots[1].Clone();
			ShipSlots[cnt+2] = ship.Slots[2].Clone();
			cnt+=3;
		}
		// Boot applies only defaults; saved values arrive when LoadGame runs.
		LoadDefault();
	}

	/// <summary>
	/// Pushes the stored state into the running game: equipped ship and its slots, language, sound
	/// group volumes, and the main menu refresh.
	/// </summary>
	static void UpdateData()
	{
		for (int i = 0; i < 3; i++) 
		{
			// If more than one status is Equiped, the last one wins. CurrentShip is the loaded
			// prefab asset, and AddModsForShip writes into that asset's component.
			if(HShipStatus[i] == HangarShipStatus.Equiped) 
			{
				CurrentShip = (GameObject)Resources.Load(DataBase.StartShip[i]);
				AddModsForShip(CurrentShip, i);
			}
		}
		Debug.LogFormat("ChangeLanguage={0}",CurrentLng);
		ChangeLanguage(CurrentLng);

		Music = SoundGroup.GetGroup("Music");
		Sfx = SoundGroup.GetGroup("SFX");
		SuperSfx = SoundGroup.GetGroup("sSFX");

		Music.Volume = MusicVolume;
		Sfx.Volume = SFXVolume;
		SuperSfx.Volume = SFXVolume;
		if(MainGUI.Instance) MainGUI.Instance.UpdateData();
	}

	/// <summary>
	/// A static class cannot start coroutines, so a temporary GameObject with a Job component hosts
	/// the coroutine; WaitCloudFile destroys it when done.
	/// </summary>
	public static void LoadGame()
	{
		var go = new GameObject();
		var job = go.AddComponent<Job>();
		job.StartCoroutine(WaitCloudFile(go));
	}

	/// <summary>
	/// All reading happens synchronously before the only yield; only destroying the host waits one
	/// frame.
	/// </summary>
	private static IEnumerator WaitCloudFile(GameObject go)
	{
		SKConst.LoadCloudGame();
		var Par = SKConst.LoadCript();
		// An empty dictionary means nothing was saved, so the current values stay as they are and
		// UpdateData still runs.
		if(Par.Count > 0)
		{	
			Coins = GetIntPar(Par,"COINS");
			Crystals = GetIntPar(Par,"CRYSTALS");
			Scores = GetIntPar(Par,"SCORES");
			Energy = GetIntPar(Par,"ENERGY");
			Rank = GetIntPar(Par,"RANK");
			KillCount = GetIntPar(Par,"KillCount");
			MatchCount = GetIntPar(Par,"MatchCount");

			// A missing key gives 0 here, so a save without volume keys mutes sound rather than
			// restoring the defaults.
			MusicVolume = GetfloatPar(Par,"MusicVolume");
			SFXVolume = GetfloatPar(Par,"SFXVolume");
			ControlType = (ShipControlType)GetIntPar(Par,"ControlType");
			ControlSensitivity = GetfloatPar(Par,"ControlSensitivity");
			// Zero is treated as missing and becomes 1, which differs from the 0.75 that
			// LoadDefault uses.
			ControlSensitivity = ControlSensitivity==0f?1f:ControlSensitivity;
			AcceleratorOn = GetBoolPar(Par,"AcceleratorOn");
			AcceleratorOff = GetBoolPar(Par,"AcceleratorOff");
			StartDisable = GetIntPar(Par,"DATA_EXIT");
			CurrentLng = GetStringPar(Par,"CurrentLng");
			StartRec = GetBoolPar(Par,"StartRec");
			GameTime  = GetfloatPar(Par,"GameTime");
			HShipStatus[0] = (HangarShipStatus)GetIntPar(Par,"HShipStatus1");
			HShipStatus[1] = (HangarShipStatus)GetIntPar(Par,"HShipStatus2");
			HShipStatus[2] = (HangarShipStatus)GetIntPar(Par,"HShipStatus3");

			SetCoreCount(GetStringPar(Par,"Core"));
			SetModsStatus(GetStringPar(Par,"Mods"));
			SetShipMods(GetStringPar(Par,"ShipMods"));
			SetDialogStatus(GetStringPar(Par,"DialogStatus"));
			SetDialogCount(GetStringPar(Par,"DialogCount"));
			ForceTouch = GetBoolPar(Par,"ForceTouch");

			ForgeSkipCount = GetIntPar(Par,"ForgeSkipCount");
			HyperCount = GetIntPar(Par,"HyperCount");

			// The ad counters are kept in PlayerPrefs, outside the save dictionary.
			DataBase.AdsTime.Current = PlayerPrefs.GetInt("CurrentAds",0);
			DataBase.AdsTime.LastShow = new DateTime(long.Parse(PlayerPrefs.GetString("LastShowAds","0")));

			// Each stage's value lists the Progress of Mission1, then Mission2, then Mission3
			// entries in order, optionally followed by the challenge type. For example, with one
			// mission per list, "3|0|5|2" gives progress 3, 0 and 5 and type 2, while "3|0|5"
			// leaves the type unchanged.
			foreach (var item in DataBase.Stages) 
			{
				var v = GetStringPar(Par,item.Id);
				if(v!=string.Empty)
				{
					var vals = v.Split('|');
					int cnt = 0;
					foreach (var m in item.Mission1) 
					{
						m.Progress = int.Parse(vals[cnt]);
						cnt++;
					}
					foreach (var m in item.Mission2) 
					{
						m.Progress = int.Parse(vals[cnt]);
						cnt++;
					}
					foreach (var m in item.Mission3) 
					{
						m.Progress = int.Parse(vals[cnt]);
						cnt++;
					}
					if(cnt<vals.Length)
						item.type = (ChallengeTabType)int.Parse(vals[cnt]);
				}
			}
			SetAchivementProgress(GetStringPar(Par,"AchivementProgress"));
			SetTutorState(GetStringPar(Par,"TutorialState"));
		}

		UpdateData();

		// Stage buttons are re-initialised so they show the progress just loaded.
		var stageButtons = GameObject.FindObjectsOfType<UI_Btn_Stage>();
		foreach (var item in stageButtons) 
		{
			item.Init();
		}

		yield return null;
		GameObject.Destroy(go);
	}

    /// <summary>
    /// Resets every saved value and database flag to its starting state, then applies it through
    /// UpdateData.
    /// </summary>
    private static void LoadDefault()
	{
		Energy = 100;
		Crystals = 10;
		Coins = 1000;
		// The energy timing mark starts at the current moment.
		StartDisable = NowTime();	
		Rank = 0;
		MusicVolume = 0.5f;
		SFXVolume = 1f;
		ControlSensitivity =.75f;
		ControlType = DefaultControl();
		AcceleratorOn = DefaultAccel();
		AcceleratorOff = false;
		CurrentLng = DefaultLanguage();
		ForceTouch = DefaultForceTouch();

		HShipStatus[0] = HangarShipStatus.Equiped;
		HShipStatus[1] = HangarShipStatus.Buy;
		HShipStatus[2] = HangarShipStatus.Buy;

		foreach (var item in DataBase.Achievements) 
		{
			item.Progress = 0;
			item.Done = false;
			item.Send = false;
		}
		foreach (var item in DataBase.ModList) 
		{
			item.Enabled = false;
			item.New = false;
			item.Points = 0;
			item.SetPoints = 1;
			item.EndTime = 0;
		}
		foreach (var item in DataBase.CoreList) 
		{
			item.Count = 0;
		}

		// Starting inventory of one core at index 2, so CoreList needs at least three entries.
		DataBase.CoreList[2].Count = 1; 

		// GetMod returns null for an unknown name, which leaves that slot empty; GetShipMods then
		// writes it as "null".
		ShipSlots[0].Mod = GetMod("RAILGUN  2");
		ShipSlots[1].Mod = GetMod("RAILGUN 1");
		ShipSlots[2].Mod = GetMod("SHIELD 1");
		ShipSlots[3].Mod = GetMod("BLASTER 1");
		ShipSlots[4].Mod = GetMod("SHIELD+BLASTER");
		ShipSlots[5].Mod = GetMod("ARMOR");
		ShipSlots[6].Mod = GetMod("ARMOR+LASER");
		ShipSlots[7].Mod = GetMod("LASER 1");
		ShipSlots[8].Mod = GetMod("SHIELD 2");
    
		foreach (var item in DataBase.Dialog) 
		{
			item.DontShow = false;
			item.Count = 0;
		}

		foreach (var item in DataBase.Tutorials) {
			item.Done = 0;
		}

		// ResetMissions also clears achievements again and re-initialises each stage's UI.
		ResetMissions();
		DataBase.AdsTime.Current = 0;
		DataBase.AdsTime.LastShow = new DateTime(0);

		UpdateData();
	}

	/// <summary>
	/// Missing trailing entries keep their current Done value, and extra entries are ignored. For
	/// example, "1|0" applied to three tutorials changes only the first two.
	/// </summary>
	private static void SetTutorState(string v)
	{
		if (v == string.Empty)
			return;
		var vals = v.Split('|');
		for(int i = 0; i < DataBase.Tutorials.Length;i++)
		{
			if(i < vals.Length)
				DataBase.Tutorials[i].Done = int.Parse(vals[i]);
		}
	}
	/// <summary>
	/// The final '|' is removed, so Done values 1, 0 and 2 give "1|0|2". This needs at least one
	/// tutorial, since Substring with a length of -1 throws.
	/// </summary>
	private static string GetTutorState()
	{
		string res = string.Empty;
		for(int i = 0; i < DataBase.Tutorials.Length;i++)
		{
			res+=DataBase.Tutorials[i].Done+"|";
		}
		res = res.Substring(0,res.Length-1);
		return res;
	}

	/// <summary>
	/// i is the ship index; for example, i = 1 takes ShipSlots 3, 4 and 5. The slot objects are
	/// shared, so later edits through either reference appear in both.
	/// </summary>
	public static void AddModsForShip(UnityEngine.GameObject currentShip, int i)
	{
		ShipContol ship = currentShip.GetComponent<ShipContol>();
		ship.Slots[0] = ShipSlots[i*3];
		ship.Slots[1] = ShipSlots[i*3+1];
		ship.Slots[2] = ShipSlots[i*3+2];
	}

	/// <summary>
	/// Reads one count per dialog in DataBase.Dialog order. The string from GetDialogCount ends
	/// with '|', so "4|0|" splits into "4", "0" and an empty last element that this loop never
	/// reaches.
	/// </summary>
	public static void SetDialogCount(string v)
	{
		if (v == string.Empty)
			return;
		var vals = v.Split('|');
		int cnt = 0;
		foreach (var item in DataBase.Dialog) 
		{
			item.Count = int.Parse(vals[cnt]);
			cnt++;
		}
	}

	/// <summary>
	/// Only "1" sets DontShow; any other value clears it.
	/// </summary>
	public static void SetDialogStatus(string v)
	{
		if (v == string.Empty)
			return;
		var vals = v.Split('|');
		int cnt = 0;
		foreach (var item in DataBase.Dialog) 
		{
			item.DontShow = vals[cnt]=="1";
			cnt++;
		}
	}

	public static string GetDialogCount()
	{
		string res = string.Empty;
		foreach (var item in DataBase.Dialog) 
		{
			res+=item.Count+"|";
		}
		return res;
	}

	public static string GetDialogStatus()
	{
		string res = string.Empty;
		foreach (var item in DataBase.Dialog) 
		{
			res+=(item.DontShow?"1":"0")+"|";
		}
		return res;
	}

	/// <summary>
	/// Five values per mod, in ModList order: Enabled, Points, SetPoints, EndTime, New. For
	/// example, "1|3|2|0|0|" marks a mod enabled with 3 points, 2 set points, EndTime 0 and not
	/// new.
	/// </summary>
	public static void SetModsStatus(string v)
	{
		if(v == string.Empty)
			return;
		var vals = v.Split('|');
		int cnt = 0;
		foreach (var item in DataBase.ModList) 
		{
			item.Enabled = vals[cnt]=="1";
			item.Points = int.Parse(vals[cnt+1]);
			item.SetPoints = int.Parse(vals[cnt+2]);
			item.EndTime = long.Parse(vals[cnt+3]);
			item.New = vals[cnt+4]=="1";
			cnt += 5;
		}
	}

	/// <summary>
	/// Reads only the first four entries, whatever the number of cores GetCoreCount wrote.
	/// </summary>
	public static void SetCoreCount(string v)
	{
		if(v == string.Empty)
			return;
		var vals = v.Split('|');
		for (int i = 0; i < 4; i++) 
		{
			DataBase.CoreList[i].Count = int.Parse(vals[i]);
		}
	}

	public static bool DefaultForceTouch()
	{
		return false;
	}

	static bool DefaultAccel()
	{
		return false;
	}

	static ShipControlType DefaultControl()
	{
		return ShipControlType.Relative;
	}

	/// <summary>
	/// Maps the device language to a localisation code; any language not listed stays "en", and all
	/// Chinese variants share one code.
	/// </summary>
	public static string DefaultLanguage()
	{
		string lng = "en";
		
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Russian: lng="ru"; break;
			case SystemLanguage.French: lng="fr"; break;
			case SystemLanguage.German: lng="de"; break;
			case SystemLanguage.Spanish: lng="es-ES"; break;
			case SystemLanguage.Italian: lng="it"; break; 
			case SystemLanguage.Japanese: lng="ja"; break;
			case SystemLanguage.Korean: lng="ko"; break;
			case SystemLanguage.Portuguese: lng="pt-BR"; break;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional: lng="zh-CN"; break;
		}
		
		return lng;
	}

	/// <summary>
	/// Null or empty input falls back to English.
	/// </summary>
	public static void ChangeLanguage(string lng)
	{
		if(lng == null || lng == string.Empty)
		{
			Translator.ChangeLanguage("en");
			CurrentLng = "en";
			return;
		}
		var langs = Translator.GetSupportedLanguages();
		// The codes are wrapped as ";a;b;" so the containment test matches whole codes only; for
		// example, "es" does not match inside ";es-ES;".
		string availLang = ";";
		foreach (var item in langs) {
			availLang+=item.languageCode+";";
		}
		// The code must be one of the supported codes, and anything not found falls back to
		// English. CurrentLng always ends up naming the language actually applied.
		if(availLang.Contains(";"+lng+";"))
		{
			Translator.ChangeLanguage(lng);
			CurrentLng = lng;
		}
		else
		{
			Translator.ChangeLanguage("en");
			CurrentLng = "en";
		}
	}

	/// <summary>
	/// Values come in triples per achievement (Progress, Done, Send) with no trailing '|'; for
	/// example, "5|1|0|2|0|0" fills two achievements. The loop steps i by 3, while cnt advances one
	/// achievement at a time.
	/// </summary>
	static void SetAchivementProgress(string achivementProgress)
	{
		if(achivementProgress == string.Empty)
			return;

		var vals = achivementProgress.Split('|');
		int cnt = 0;
		for (int i = 0; i < vals.Length;i+=3) 
		{
			DataBase.Achievements[cnt].Progress = int.Parse(vals[i]);
			DataBase.Achievements[cnt].Done = vals[i+1] == "1";
			DataBase.Achievements[cnt].Send= vals[i+2] == "1";
			cnt++;
		}
	}

	public static int LoadInt(string id)
	{
		return SKConst.loadSomeICript(id);
	}

	public static void SaveInt(string id, int val)
	{
		SKConst.saveSomeICript(id, val);
	}

	/// <summary>
	/// Sets the mark back by the seconds already spent in the current regeneration period, so that
	/// partial period carries over. For example, now = 1000 and _timer = 20 give StartDisable =
	/// 980. Energy and the mark are stored immediately.
	/// </summary>
	internal static void EnergyDisable(float _timer)
	{
		StartDisable = NowTime() - (int)_timer;
		SKConst.saveSomeICript("ENERGY", Energy);
		SKConst.saveSomeICript("DATA_EXIT", StartDisable);
    }

    /// <summary>
    /// Adds one energy per full Timer period since the stored mark and returns the leftover
    /// seconds. For example, Timer = 60 and 150 seconds elapsed give Energy + 2 and a return of 30.
    /// Energy is not capped here.
    /// </summary>
    internal static float EnergyEnable(float Timer)
	{
		Energy = SKConst.loadSomeICript("ENERGY");
		StartDisable = SKConst.loadSomeICript("DATA_EXIT");

		int elapsed = NowTime() - StartDisable;
		int countTimes = (int)(elapsed / Timer);
		Energy += countTimes;
		
        return elapsed - (countTimes * Timer);

    }
    
    /// <summary>
    /// Whole seconds since a fixed reference date in local time, truncated to int.
    /// </summary>
    public static int NowTime()
    {
        long nowTicks = DateTime.Now.Ticks;
       
        long referenceTicks = new DateTime(2016, 1, 1).Ticks;
        
        TimeSpan ts = new TimeSpan(nowTicks - referenceTicks);
        return (int)ts.TotalSeconds;
    }

    /// <summary>
    /// Zeroes the progress of every mission in every stage and refreshes each stage's UI if it has
    /// one, then clears all achievement progress and flags.
    /// </summary>
    public static void ResetMissions()
	{
		foreach (var item in DataBase.Stages) 
		{
			foreach (var mis in item.Mission1) {
				mis.Progress = 0;
			}
			foreach (var mis in item.Mission2) {
				mis.Progress = 0;
			}
			foreach (var mis in item.Mission3) {
				mis.Progress = 0;
			}
			if(item.UI)
                item.UI.Init();
        }
		foreach (var ac in DataBase.Achievements) 
		{
			ac.Done = false;ac.Send = false;
			ac.Progress = 0;
		}
    }
	
	/// <summary>
	/// Returns the key itself when the translation is missing or empty.
	/// </summary>
	internal static string GetTextValue(string val)
	{
		string res = Translator.GetTextValue(val);

		return (string.IsNullOrEmpty(res)?val:res);
	}
	/// <summary>
	/// Turns a value such as "a=1|b=2" into a dictionary; a missing key gives null, and a repeated
	/// name makes Add throw.
	/// </summary>
	private static Dictionary<string, string> GetDictionaryPar(Dictionary<string, string> Par, string val)
	{
		string s = GetStringPar(Par, val);
		if (s == string.Empty)
			return null;

		Dictionary<string, string> res = new Dictionary<string, string>();
		var pairs = s.Split('|');

		foreach (var item in pairs)
		{
			var pair = item.Split('=');
			res.Add(pair[0], pair[1]);
		}
		return res;
	}

	/// <summary>
	/// Only "1" is true; a missing key is false.
	/// </summary>
	private static bool GetBoolPar(Dictionary<string, string> Par, string id)
	{
		string s = string.Empty;
		if (!Par.TryGetValue(id, out s))
			return false;
		return s == "1";
	}

	/// <summary>
	/// A missing key gives 0; a present but non-numeric value makes int.Parse throw.
	/// </summary>
	private static int GetIntPar(Dictionary<string, string> Par, string id)
	{
		string s = string.Empty;
		if (!Par.TryGetValue(id, out s))
			return 0;
		return int.Parse(s);
	}

	private static float GetfloatPar(Dictionary<string, string> Par, string id)
	{
		string s = string.Empty;
		if (!Par.TryGetValue(id, out s))
			return 0f;
		return float.Parse(s);
	}

	private static string GetStringPar(Dictionary<string, string> Par, string id)
	{
		string s = string.Empty;
		if (!Par.TryGetValue(id, out s))
			return string.Empty;
		return s;
	}

	/// <summary>
	/// Writes one string per setting, then one per stage under the stage's Id. A stage Id that
	/// equals a fixed key would make Add throw. The ad counters go to PlayerPrefs separately.
	/// </summary>
	public static void Save()
	{
		Dictionary<string, string> Par = new Dictionary<string, string>()
		{
			{"COINS",Coins.ToString()},
			{"CRYSTALS",Crystals.ToString()}, 
			{"ENERGY",Energy.ToString()}, 
			{"DATA_EXIT",StartDisable.ToString()}, 
			{"SCORES",Scores.ToString()}, 
			{"RANK",Rank.ToString()}, 
			{"KillCount",KillCount.ToString()}, 
			{"MatchCount",MatchCount.ToString()}, 
			{"MusicVolume",MusicVolume.ToString()}, 
			{"SFXVolume",SFXVolume.ToString()}, 
			{"ControlType",((int)ControlType).ToString()},
			{"AcceleratorOn",AcceleratorOn?"1":"0"},
			{"AcceleratorOff",AcceleratorOff?"1":"0"},
			{"AchivementProgress",GetAchivementProgress()},
			{"CurrentLng",CurrentLng},
			{"StartRec",StartRec?"1":"0"},
			{"GameTime", GameTime.ToString()},
			{"HShipStatus1",((int)HShipStatus[0]).ToString()},
			{"HShipStatus2",((int)HShipStatus[1]).ToString()},
			{"HShipStatus3",((int)HShipStatus[2]).ToString()},
			{"Core",GetCoreCount()},
			{"Mods",GetModsStatus()},
			{"ShipMods",GetShipMods()},
			{"DialogStatus",GetDialogStatus()},
			{"DialogCount",GetDialogCount()},
			{"TutorialState",GetTutorState()},
			{"ForceTouch",ForceTouch?"1":"0"},
			{"ControlSensitivity",ControlSensitivity.ToString()},
			{"ForgeSkipCount",ForgeSkipCount.ToString()},
			{"HyperCount",HyperCount.ToString()},
		};

		foreach (var item in DataBase.Stages) 
			Par.Add(item.Id,item.GetStringPar());
		SKConst.SaveCript(Par);
		PlayerPrefs.SetInt("CurrentAds",DataBase.AdsTime.Current);
		PlayerPrefs.SetString("LastShowAds",DataBase.AdsTime.LastShow.Ticks.ToString());
	}

	/// <summary>
	/// Writes all nine slots in ShipSlots order, using the text "null" for an empty slot.
	/// SetShipMods passes that text to GetMod, which returns null unless a mod has that name.
	/// </summary>
	public static string GetShipMods()
	{
		string res = string.Empty;
		for (int i = 0; i < 9; i++) 
			res+=((ShipSlots[i].Mod==null)?"null":ShipSlots[i].Mod.Name)+"|";
		return res;
	}

	/// <summary>
	/// Entry j of the string sets ShipSlots[j].Mod; only the first nine entries are read.
	/// </summary>
	public static void SetShipMods(string s)
	{
		if (s == string.Empty)
			return;
		var vals = s.Split('|');
		int cnt = 0;
		for (int i = 0; i < 3; i++) 
		{
			var ship = ((GameObject)Resources.Load(DataBase.StartShip[i])).GetComponent<ShipContol>();
			ShipSlots[cnt].Mod = GetMod(vals[cnt]);
			ShipSlots[cnt+1].Mod = GetMod(vals[cnt+1]);
			ShipSlots[cnt+2].Mod = GetMod(vals[cnt+2]);
			cnt+=3;
		}
	}

	/// <summary>
	/// Returns the first mod whose Name matches, or null.
	/// </summary>
	public static Modificator GetMod(string nm)
	{
		foreach (var item in DataBase.ModList) 
			if(item.Name == nm)
				return item;
		return null;
	}

	public static string GetModsStatus()
	{
		string res = string.Empty;
		foreach (var item in DataBase.ModList) 
		{
			res+=(item.Enabled?"1":"0")+"|";
			res+=item.Points+"|";
			res+=item.SetPoints+"|";
			res+=item.EndTime+"|";
			res+=(item.New?"1":"0")+"|";
		}
		return res;
	}

	public static string GetCoreCount()
	{
		string res = string.Empty;
		foreach (var item in DataBase.CoreList) 
		{
			res+=item.Count+"|";
		}
		return res;
	}

	/// <summary>
	/// The separator goes before each achievement except the first, so unlike the other writers
	/// there is no trailing '|'.
	/// </summary>
	static string GetAchivementProgress()
	{
		string res = string.Empty;
		 
		foreach (var item in DataBase.Achievements) 
		{
			res+= (res == string.Empty?string.Empty:"|") +item.Progress;
			res+="|"+(item.Done?"1":"0");
			res+="|"+(item.Send?"1":"0");
		}
		return res;
	}

	/// <summary>
	/// Sums MissionsProgress over all stages; CalcRank and CalcRankProgress both build on this
	/// total.
	/// </summary>
	public static int CalcRankPoints()
	{
		int count = 0;
		foreach (var item in DataBase.Stages)
		{
			count += item.MissionsProgress();
		}
		return count;
	}

	/// <summary>
	/// Integer division: 12 points with PointOnRank 5 give rank 2.
	/// </summary>
	public static int CalcRank()
	{
		return CalcRankPoints()/PointOnRank;
	}

	/// <summary>
	/// Points earned past rank r, capped at PointOnRank. For example, 12 points with r = 2 give 2.
	/// The result is negative when r is above the rank the points support.
	/// </summary>
	public static int CalcRankProgress(int r)
	{
		int pts = CalcRankPoints();
		int rpts = pts - (r*PointOnRank);
		return Mathf.Min(rpts,PointOnRank);
	}

	/// <summary>
	/// An unknown id gives a price of 0.
	/// </summary>
	public static int GetPrice(string id)
	{
		var pi = GetMarketInfo(id);
		if(pi == null)
			return 0;
		return pi.Coins;
	}

	public static MarketInfo GetMarketInfo(string id)
	{
		foreach (var item in DataBase.Market) 
		{
			if(item.ID == id)
				return item;
		}
		return null;
	}

	/// <summary>
	/// Places the skip panel under the skip button's parent, centred, for the mission in
	/// MenuActiveStage, which must be set.
	/// </summary>
	public static void SkipMission(MiniMission mis,RectTransform skip)
	{
		var go = MonoBehaviour.Instantiate(DataBase.SkipPref);
		go.transform.SetParent(skip.parent);
		go.transform.localPosition = Vector2.zero;
		go.transform.localScale = Vector3.one;
        var pnlSkip = go.GetComponent<UI_Pnl_Skip>();
		pnlSkip.Init(MenuActiveStage,mis);
		
    }

	/// <summary>
	/// Checks only unfinished achievements flagged OnStage, passing the whole list to each Check,
	/// then sends the results.
	/// </summary>
	public static void CheckStageAchivement()
	{
		foreach (var item in DataBase.Achievements) 
		{
			if(item.Done)
				continue;
			if(!item.OnStage)
				continue;
			item.Check(DataBase.Achievements);
		}
		SendAchivements();
	}

	/// <summary>
	/// Counterpart of CheckStageAchivement for achievements not flagged OnStage.
	/// </summary>
	public static void CheckGlobalAchivement()
	{
		foreach (var item in DataBase.Achievements) 
		{
			if(item.Done)
				continue;
			if(item.OnStage)
				continue;
			item.Check(DataBase.Achievements);
		}
		SendAchivements();
	}

	/// <summary>
	/// Does nothing unless the platform's social user is authenticated; each achievement's
	/// SendAchievement then handles its own sending.
	/// </summary>
	public static void SendAchivements()
	{
		if(Social.localUser.authenticated)
		{
			// отправляем завершенные достижения
			foreach (var item in DataBase.Achievements) 
			{
				item.SendAchievement();
			}
		}
	}
}

/// <summary>
/// Waits while the unscaled time accumulated across checks is at most t, so it still runs when
/// timeScale is 0. For example, t = 1 with frames of 0.4 seconds stops on the third check, at 1.2.
/// </summary>
public class WaitForUnscaledSeconds : CustomYieldInstruction
{
	float time = 0;
	float dt = 0;
	public WaitForUnscaledSeconds(float t)
	{
		time = t;
		dt = 0f;
	}
	public override bool keepWaiting {
		get {
			dt += Time.unscaledDeltaTime;
			return dt <=time ;
		}
	}
}

public class IapItemBuy : MonoBehaviour
{
	/// <summary>
	/// Sets the third ship to Equip and fills three named mods to their full points, then refreshes
	/// each IapSoldOut. Each named mod must exist, and nothing is saved here.
	/// </summary>
	public void BuySpecial()
	{
		GameEnvironment.HShipStatus[2] = HangarShipStatus.Equip;
		var mod = GameEnvironment.GetMod("ARMOR+LASER");
		mod.Points = mod.AllPoints;
		mod.SetPoints = mod.Points;
		mod = GameEnvironment.GetMod("LASER 1");
		mod.Points = mod.AllPoints;
		mod.SetPoints = mod.Points;
		mod = GameEnvironment.GetMod("SHIELD 2");
		mod.Points = mod.AllPoints;
		mod.SetPoints = mod.Points;
	var shipSold =	GameObject.FindObjectsOfType<IapSoldOut>();
		foreach (var item in shipSold) {
			item.Init();
		}
	}
}
