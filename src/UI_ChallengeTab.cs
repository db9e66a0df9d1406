using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission list of one tier of a stage (Type: Easy = Mission1, Medium = Mission2, Hard =
/// Mission3). Each row shows the mission's description and its progress bar; rows without a
/// mission are hidden. A row's skip button (Skip) opens the skip offer of an unfinished mission.
/// </summary>
public class UI_ChallengeTab : MonoBehaviour
{
    public ChallengeTabType Type;
    public ChallengeMission[] Missions;     //Строки миссий (в окне итогов их 5)

    /// <summary>
    /// Banked progress, as it stands between runs.
    /// </summary>
    public void UpdateMissionInfo(StageInfoData stage)
    {
        Fill(stage, false);
    }

    /// <summary>
    /// Live progress during a run: the banked progress plus this run's counters.
    /// </summary>
    public void UpdateMissionInfoInStage(StageInfoData stage)
    {
        Fill(stage, true);
    }

    MiniMission[] GetTier(StageInfoData stage)
    {
        switch (Type)
        {
            case ChallengeTabType.Medium:
                return stage.Mission2;
            case ChallengeTabType.Hard:
                return stage.Mission3;
        }
        return stage.Mission1;
    }

    void Fill(StageInfoData stage, bool inStage)
    {
        MiniMission[] list = GetTier(stage);
        for (int i = 0; i < Missions.Length; i++)
        {
            ChallengeMission row = Missions[i];
            MiniMission mis = (list != null && i < list.Length) ? list[i] : null;
            row.Mission = mis;
            if (row.Name)
            {
                row.Name.gameObject.SetActive(mis != null);
            }
            if (row.Progress)
            {
                row.Progress.transform.parent.gameObject.SetActive(mis != null);
            }
            if (mis == null)
            {
                if (row.Skip)
                {
                    row.Skip.gameObject.SetActive(false);
                }
                continue;
            }
            if (row.Name)
            {
                row.Name.text = mis.GetDescription();
            }
            int prog = inStage ? mis.CurrentProgress() : mis.Progress;
            if (row.Progress)
            {
                row.Progress.fillAmount = mis.Count > 0 ? Mathf.Min(1f, prog / (float)mis.Count) : 1f;
            }
            if (row.Skip)
            {
                bool canSkip = !inStage && mis.Progress < mis.Count && (mis.SkipCoins > 0 || mis.SkipCrystal > 0);
                row.Skip.gameObject.SetActive(canSkip);
                Button btn = row.Skip.GetComponent<Button>();
                if (btn)
                {
                    btn.onClick.RemoveAllListeners();
                    RectTransform skip = row.Skip;
                    btn.onClick.AddListener(() => { GameEnvironment.SkipMission(mis, skip); });
                }
            }
        }
    }
}
