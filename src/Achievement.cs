/*
 * Tracks one achievement's progress and reports it to the Unity social platform. Check rebuilds
 * Progress from stage and game counters according to Type, then marks Done once Progress reaches
 * Value. Value comes from Type: for AchiveList it is the number of comma-separated entries in
 * count, for WinStage and UnlockStage it is 1, and for other types it is count parsed as an
 * integer. An AchiveList achievement counts how many listed entries are already Done, so it sees
 * the Done flags as they stand when its own Check runs. SendAchievement turns Progress into a
 * percentage and reports it under GPG_ID, but only when ID is set.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

[Serializable]
public class Achievement
{
    public string Name;
    public AchievementType Type;
    /// <summary>
    /// Its meaning depends on Type: a target number, a stage id for UnlockStage and WinStage, or
    /// comma-separated indices into the achievement list for AchiveList.
    /// </summary>
    public string count;
    public bool OnStage;
    public bool AllTime;
    public bool IfWin;
    public int Progress;
    public bool Done;
    public bool Send;
	public string ID;
	public string GPG_ID;

    public Achievement()
    {
    }

    public int Value
    {
        get
        {
            if (Type == AchievementType.AchiveList)
            {
                return AchiveListVal();
            }
            if (Type == AchievementType.WinStage || Type == AchievementType.UnlockStage)
            {
                return 1;
            }
			// int.Parse throws if count is not numeric, so every type that reaches this line needs
			// a numeric count.
			return int.Parse(this.count);
        }
    }

    public void SendAchievement()
    {
        // Nothing is reported without an ID or before any progress, so zero progress never reaches
        // the platform.
        if (ID == null || ID == string.Empty || Progress == 0)
        {
            return;
        }

        // Example: Progress 3 with Value 4 gives 3 / 4.0 * 100 = 75, truncated to an int.
        int proc = (int)(Progress / (float)Value * 100);
		
		// Reporting is skipped in the Windows editor, and also once Send has latched.
		if (Application.platform != RuntimePlatform.WindowsEditor && !Send)
		{
			IAchievement achieve = Social.CreateAchievement();			
			achieve.id = GPG_ID;
			achieve.percentCompleted = proc;
			achieve.ReportProgress((result) =>
			                       {
				if(result)
				{
					// Send latches only on a successful report of 100 percent or more, so partial
					// progress keeps being reported on later calls.
					if(proc>=100)
					{
						Send = true;
					}
					else
					{
						Debug.Log("Failed to report progress");
					}
				}
			});
		}
    }

    internal void Check(Achievement[] list)
    {
        // Achievements that are not AllTime restart from zero on each check, while AllTime ones
        // add this stage's counters to their stored total.
        Progress = AllTime ? Progress : 0;
        // && binds tighter than ||, so the switch runs when no win is required, or when a win is
        // required and the stage was won.
        if (IfWin && StageEnviroment.Win || !IfWin)
        {
            switch (Type)
            {
                case AchievementType.Tutorial:
                   	Progress = 1;
                    break;
                case AchievementType.UnlockStage:
					// GetStageLock returns true while the stage's MinRank is above the player's
					// Rank, so Progress becomes 1 once the stage is reachable.
					if (!GetStageLock(count)){
						Progress = 1;
					}
                    break;
                case AchievementType.DestroyEnemy:
                    Progress+= StageEnviroment.DestroyEnemy;
                    break;
                case AchievementType.MileFly:
                   	Progress+= (int)StageEnviroment.Time;
                    break;
                case AchievementType.CollectShip:
                   	// Reset first because this count is taken fresh from every hangar slot whose
                   	// status is not NotLock.
                   	Progress = 0;
                    foreach (HangarShipStatus status in GameEnvironment.HShipStatus)
                    {
                        if (status != HangarShipStatus.NotLock)
                        {
                            Progress++;
                        }
                    }
                    break;
                // InFacebook and InTwitter leave Progress as it stood after the reset above.
                case AchievementType.InFacebook:
                    break;
                case AchievementType.InTwitter:
                    break;
                case AchievementType.CollectCoins:
                   	Progress+= StageEnviroment.Coins;
                    break;
                case AchievementType.Die:
                    Progress+= StageEnviroment.Die;
                    break;
                case AchievementType.Fan:
                    Progress = (int)GameEnvironment.GameTime;
                    break;
                case AchievementType.CollectScores:
                    Progress = GameEnvironment.Scores;
                    break;
                case AchievementType.WinStage:
                    // Counts a win only when count names the current stage.
                    if (count == StageEnviroment.Current.Id)
                    {
                        Progress++;
                    }
                    break;
                case AchievementType.TimeBoost:
                    Progress+= StageEnviroment.DistanceBoostOnStage;
                    break;
                case AchievementType.Revive:
                    Progress += StageEnviroment.Reviv;
                    break;
                case AchievementType.AchiveList:
                   	Progress = CheckDoneAchivements(list);
                    break;
            }
        }

        // A Value of 0 means done only while Progress is still zero and the win condition holds.
        if (Value == 0)
        {
            if (Progress == 0)
            {
                if (IfWin && StageEnviroment.Win || !IfWin)
                {
                    Done = true;
                }
            }
        }
        else if (Progress >= Value)
        {
            // Clamped so stored progress never exceeds the target.
            Progress = Value;
            Done = true;
            Debug.Log("Achive " + Name + " is Done!");
        }
    }

    private bool GetStageLock(string stageId)
    {
        StageInfoData info = GameEnvironment.DataBase.GetStageById(stageId);
        // True means the stage is still locked for the player's rank.
        return info.MinRank > GameEnvironment.Rank;
    }

    private int AchiveListVal()
    {
        // Example: "3,7,9" splits into three entries, so Value is 3.
        string[] lst = count.Split(',');
        return lst.Length;
    }

    private int CheckDoneAchivements(Achievement[] list)
    {
        int ret = 0;
        string[] lst = count.Split(',');
        foreach (string data in lst)
        {
            int id = int.Parse(data);
            // Each entry is an index into list; a non-numeric entry or an index outside list
            // throws.
            ret += list[id].Done ? 1 : 0;
        }
        return ret;
    }
}
