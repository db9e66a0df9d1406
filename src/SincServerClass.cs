/*
 * Converts player state to and from a string dictionary for syncing. getDicSync takes a snapshot
 * of GameEnvironment values as strings, with lists joined by ';', and keeps it in Data. setDicSync
 * applies an incoming dictionary one key at a time, only for keys it contains, and then saves.
 * getValidKeys returns the lowercased keys of the last snapshot, building one first if none
 * exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class SincServerClass
{
   	/// <summary>
   	/// Holds the last snapshot; each call to getDicSync replaces it.
   	/// </summary>
   	private static Dictionary<string, string> Data;

    public static Dictionary<string, string> getDicSync()
    {
		Data = new Dictionary<string, string>()
		{
			{ "COINS", GameEnvironment.Coins.ToString() },
			{ "CRYSTALS", GameEnvironment.Crystals.ToString() },
			{ "SCORES", GameEnvironment.Scores.ToString() },
			{ "KillCount", GameEnvironment.KillCount.ToString() },
			{ "MatchCount", GameEnvironment.MatchCount.ToString() },
			{ "FunTime", GameEnvironment.InGameTime.ToString() },
            { "rang", GameEnvironment.Rank.ToString() },
			{ "ModList", GameEnvironment.GetModsStatus() },
			{ "CoreList", GameEnvironment.GetCoreCount() },
			{ "Ships", GetShipStatus() },
			{ "Missions", GetMissionProgress() }
		};
		return Data;
    }

    public static void setDicSync(Dictionary<string, string> dict)
    {
        List<string> keys = new List<string>();
		// Keys are compared lowercased, for the check and for reading values alike, so "COINS" and
		// "coins" both arrive.
		Dictionary<string, string> low = new Dictionary<string, string>();
		foreach (var item in dict) 
		{
			keys.Add(item.Key.ToLower());
			// Keys that differ only in case collapse into one, and the later value wins.
			low[item.Key.ToLower()] = item.Value;
		}
		dict = low;
		if (keys.Contains("coins"))
		{
			// GetIntPar lowercases its id, so the uppercase name still matches the lowercased
			// dictionary; a missing or unparsable value gives 0.
			GameEnvironment.Coins = GetIntPar(dict, "COINS");
		}
		if (keys.Contains("crystals"))
		{
			GameEnvironment.Crystals = GetIntPar(dict, "CRYSTALS");
		}
		if (keys.Contains("scores"))
		{
			GameEnvironment.Scores = GetIntPar(dict, "SCORES");
		}
		if (keys.Contains("killcount"))
		{
			GameEnvironment.KillCount = GetIntPar(dict, "KillCount");
		}
		if (keys.Contains("matchcount"))
		{
			GameEnvironment.MatchCount = GetIntPar(dict, "MatchCount");
		}
		if (keys.Contains("funtime"))
		{
			float funTime;
			// If parsing fails, funTime stays 0 and is still assigned.
			float.TryParse(GetStringPar(dict, "FunTime"), out funTime);
			GameEnvironment.InGameTime = funTime;
		}
		if (keys.Contains("modlist"))
		{
			// Collects the mods that are enabled before the update, so the loop below sets up only
			// the mods that the incoming list newly enables.
			List<Modificator> mods = new List<Modificator>();
			foreach (Modificator info in GameEnvironment.DataBase.ModList)
			{
				if (info.Enabled)
				{
					mods.Add(info);
				}
			}
			GameEnvironment.SetModsStatus(GetStringPar(dict, "ModList"));
			foreach (Modificator info in GameEnvironment.DataBase.ModList)
			{
				if (info.Enabled && !mods.Contains(info))
				{
					BoxTrophy.SetupModeOnShip(info);
				}
			}
		}
		if (keys.Contains("corelist"))
		{
			GameEnvironment.SetCoreCount(GetStringPar(dict, "CoreList"));
		}
		if (keys.Contains("vuu") && GetIntPar(dict, "vuu") == 2)
		{
			SKConst.savePayData();
		}
		int _q = 0;
		if (keys.Contains("ships"))
		{
			int[] ships = String2Array(GetStringPar(dict, "Ships"));
			// At most three hangar slots are written. Extra values are ignored, and slots beyond a
			// shorter list keep their status.
			for (_q = 0; _q < 3 && _q < ships.Length; _q++)
			{
				GameEnvironment.HShipStatus[_q] = (HangarShipStatus)ships[_q];
			}
		}
		_q = 0;
		if (keys.Contains("missions"))
		{
			int[] missions = String2Array(GetStringPar(dict, "Missions"));
			if (missions.Length == 30) 
			{
				foreach (StageInfoData stage in GameEnvironment.DataBase.Stages)
				{
					_q+= 3;
				}
			}
		}
		// Saves once after every present key has been applied.
		GameEnvironment.Save();
    }

    public static List<string> getValidKeys()
    {
        if (Data == null) {
			getDicSync();
		}
		List<string> keys = new List<string>();
		foreach (string key in Data.Keys) 
		{
			keys.Add(key.ToLower());
		}
		return keys;
    }

    private static string GetStringPar(Dictionary<string,string> Par, string id)
    {
    	string retval = string.Empty;
        // When the key is missing, the result is string.Empty.
        if (Par.TryGetValue(id.ToLower(), out retval))
        {
			return retval;
    	}
		return string.Empty;
    }

	private static int GetIntPar(Dictionary<string,string> Par, string id)
    {
		string retVal = string.Empty;
        // A missing key leaves retVal null, which int.TryParse rejects, so the result is 0.
        Par.TryGetValue(id.ToLower(), out retVal);
		int retInt;
		if (int.TryParse(retVal, out retInt))
		{
			return retInt;
		}
		return 0;
    }

	private static string GetShipStatus()
	{
		// Example: slot statuses 2, 0 and 1 become "2;0;1".
		int[] vs = new int[3];
		vs[0] = (int)GameEnvironment.HShipStatus[0];
		vs[1] = (int)GameEnvironment.HShipStatus[1];
		vs[2] = (int)GameEnvironment.HShipStatus[2];
		return Array2String(vs);
	}

	private static string GetMissionProgress()
	{
		List<int> progress = new List<int>();
		// Order is each stage in Stages order, then within each stage Mission1, Mission2 and
		// Mission3.
		foreach (StageInfoData stage in GameEnvironment.DataBase.Stages)
		{
			foreach(MiniMission mission in stage.Mission1)
			{
				progress.Add(mission.Progress);
			}
			foreach(MiniMission mission in stage.Mission2)
			{
				progress.Add(mission.Progress);
			}
			foreach(MiniMission mission in stage.Mission3)
			{
				progress.Add(mission.Progress);			}
		}
		return Array2String(progress.ToArray());
	}

	private static string Array2String(int[] values)
    {
		string res = string.Empty;
		foreach (int elem in values) 
		{
			// A separator goes before every element except the first, so an empty array gives "".
			if (res != string.Empty) 
			{
				res+= ";";
			}
			res+= elem.ToString();
		}
		return res;
	}

	private static int[] String2Array(string text)
	{
		// An empty text splits into one empty piece and gives [0]; "2;x;1" gives [2, 0, 1].
		string[] str = text.Split(';');
		int[] res = new int[str.Length];
		for (int i = 0; i < str.Length; i++)
		{
			int val;
			res[i] = int.TryParse(str[i], out val) ? val : 0;
		}
		return res;
	}
}
