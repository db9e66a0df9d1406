/*
 * Describes one stage and holds three difficulty sets of mini-missions. The runtime-only type
 * field selects which set UpdateMissionProgress updates after a run. GetStringPar encodes the
 * progress of every mission, followed by the type, as '|'-separated text. MissionsProgress counts
 * finished missions across all three sets, and Fix clears partial progress on one-time missions.
 */
using System;
using UnityEngine;

[Serializable]
public class StageInfoData
{
    public string Id;
    public string Number;
    public string Title;
    public string Description;

    public GameObject Img;
    public GameObject ImgInfo;
    public int ScrollState;
    public int EnergyCost;
    public bool ReviveEnable;
    public int RevivOnBoss;
    public int MinRank;
    public bool HideProgress;

    public string EasyLevel;
    public string MediumLevel;
    public string HardLevel;
    public int EasyLevelLock;
    public int MediumLevelLock;
    public int HardLevelLock;

    /// <summary>
    /// These three fields are skipped by Unity serialization and are set at runtime.
    /// </summary>
    [NonSerialized]
    public UI_Btn_Stage UI;
    [NonSerialized]
    public int idx;
    [NonSerialized]
    public ChallengeTabType type;

    public MiniMission[] Mission1;
    public MiniMission[] Mission2;
    public MiniMission[] Mission3;

    public StageInfoData()
    {

    }

    internal string GetStringPar()
    {
        string res = string.Empty;

        foreach (MiniMission mission in Mission1)
        {
            if (res != string.Empty)
            {
                // Puts a separator between values, but never before the first one.
                res += '|';
            }
            res += mission.Progress.ToString();
        }

        foreach (MiniMission mission in Mission2)
        {
            res += (res != string.Empty ? "|" : string.Empty) + mission.Progress.ToString();
        }

        foreach (MiniMission mission in Mission3)
        {
            res += (res != string.Empty ? "|" : string.Empty) + mission.Progress.ToString();
        }
        
        if (res != string.Empty)
        {
            res += '|';
        }
        // The type always comes last. Example: Mission1 with progress 5 and 0, empty Mission2 and
        // Mission3, and type value 1 gives "5|0|1".
        res += ((int)type).ToString();

        return res;
    }

    /// <summary>
    /// Получить кол-во выполненных заданий
    /// </summary>
    /// <returns></returns>
	internal int MissionsProgress()
	{
		int val = 0;
		foreach (MiniMission mission in Mission1) 
		{
            // A mission counts as finished once Progress reaches Count, so a Count of 0 always
            // counts.
            if (mission.Count <= mission.Progress)
			{
                val++;
			}
		}

		foreach (MiniMission mission in Mission2) 
		{
            if (mission.Count <= mission.Progress)
            {
                val++;
            }
		}

        foreach (MiniMission mission in Mission3)
        {
            if (mission.Count <= mission.Progress)
            {
                val++;
            }
        }

		return val;
	}

    public void Fix()
    {
        foreach (MiniMission mission in Mission1)
        {
            // Only unfinished one-time missions are cleared; all-time totals and finished missions
            // keep their values.
            if (mission.Count > mission.Progress && mission.Type == ChallengeType.OneTime)
            {
                mission.Progress = 0;
            }
        }

        foreach (MiniMission mission in Mission2)
        {
            if (mission.Count > mission.Progress && mission.Type == ChallengeType.OneTime)
            {
                mission.Progress = 0;
            }
        }

        foreach (MiniMission mission in Mission3)
        {
            if (mission.Count > mission.Progress && mission.Type == ChallengeType.OneTime)
            {
                mission.Progress = 0;
            }
        }
    }

    internal void UpdateMissionProgress()
    {
        // A type value outside these three updates no set.
        switch (type)
        {
            case ChallengeTabType.Easy:
                UpdMisProg(Mission1);
                break;
            case ChallengeTabType.Medium:
                UpdMisProg(Mission2);
                break;
            case ChallengeTabType.Hard:
                UpdMisProg(Mission3);
                break;
        }
    }

    private void UpdMisProg(MiniMission[] missions)
    {
        foreach (MiniMission mis in missions)
        {
            mis.UpdateProgress();
        }
    }
}
