/*
 * Holds inspector-filled game data arrays on a scene object and finds stages and missions by their
 * string ids.
 */
using UnityEngine;


public class GameDB : MonoBehaviour {
    public StageInfoData[] Stages;
    public StageInfoData Survival;
    public MiniMission[] Missions;
    public MarketInfo[] Market;
    public RankInfo[] Rank;
    public Achievement[] Achievements;

    public GameObject SkipPref; 
    public GameObject CompletePref; 
    public GameObject NoMissionPref;

    public string[] StartShip;

    public Ui_PrizeTrophy[] Prizes;
    
    public Modificator[] ModList;
    public CoreModificator[] CoreList;

    public DialogReplica[] Dialog;

    public int SkipMinutesForCrystal;

    public TutorInfo[] Tutorials;

    public AdsTimeLine AdsTime;



    /// <summary>
    /// Runs EvalID on every mission each time the component is validated in the editor.
    /// </summary>
    public void OnValidate()
    {
        foreach (var item in Missions)
            item.EvalID();
    }

    /// <summary>
    /// Compares case-insensitively against each stage's Id and its Easy, Medium and Hard level
    /// names. The first match in array order wins, then Survival's Id is checked, else null.
    /// </summary>
    public StageInfoData GetStageById(string id) {
        foreach (var item in Stages) {
            if (item.Id.ToUpper() == id.ToUpper() || item.EasyLevel.ToUpper() == id.ToUpper() 
                || item.MediumLevel.ToUpper() == id.ToUpper() || item.HardLevel.ToUpper() == id.ToUpper())
                return item;
        }

        if (Survival.Id.ToUpper() == id.ToUpper())
            return Survival;

        return null;
    }

    public MiniMission GetMissionById(string id) {
        foreach (var item in Missions) {
            // The key is Id plus idx padded to two digits, so Id "M" with idx 3 gives "M03". Only
            // the argument is upper-cased, so a lower-case Id never matches.
            if (item.Id + item.idx.ToString("00") == id.ToUpper())
                return item;
        }

        return null;
    }



}
