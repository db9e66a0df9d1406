using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offer to skip a stage mission: paying its SkipCoins or SkipCrystal marks it done, saves and
/// refreshes the stage button. Too little money flashes that counter red and keeps the panel.
/// </summary>
public class UI_Pnl_Skip : MonoBehaviour
{
    public Text Description;        //Описание миссии
    public Text Coins;              //Цена пропуска в монетах
    public Text Crystals;           //Цена пропуска в кристаллах
    public GameObject CoinsBtn;
    public GameObject CrystalsBtn;

    StageInfoData _stage;
    MiniMission _mission;

    public void Init(StageInfoData stage, MiniMission mission)
    {
        _stage = stage;
        _mission = mission;
        if (Description)
        {
            Description.text = mission.GetDescription();
        }
        if (Coins)
        {
            Coins.text = mission.SkipCoins.ToString();
        }
        if (Crystals)
        {
            Crystals.text = mission.SkipCrystal.ToString();
        }
        // Цена 0 - за эту валюту пропустить нельзя
        if (CoinsBtn)
        {
            CoinsBtn.SetActive(mission.SkipCoins > 0);
        }
        if (CrystalsBtn)
        {
            CrystalsBtn.SetActive(mission.SkipCrystal > 0);
        }
    }

    public void SkipForCoins()
    {
        if (_mission == null || _mission.SkipCoins <= 0)
        {
            return;
        }
        if (GameEnvironment.Coins < _mission.SkipCoins)
        {
            UI_Pnl_Top.CoinsRedShow();
            return;
        }
        GameEnvironment.Coins -= _mission.SkipCoins;
        Done();
    }

    public void SkipForCrystals()
    {
        if (_mission == null || _mission.SkipCrystal <= 0)
        {
            return;
        }
        if (GameEnvironment.Crystals < _mission.SkipCrystal)
        {
            UI_Pnl_Top.CrystalRedShow();
            return;
        }
        GameEnvironment.Crystals -= _mission.SkipCrystal;
        Done();
    }

    void Done()
    {
        _mission.Progress = _mission.Count;
        GameEnvironment.Save();
        if (_stage != null && _stage.UI)
        {
            _stage.UI.Init();
        }
        // Панель стоит в строке вкладки миссий - обновляем вкладку
        UI_ChallengeTab tab = GetComponentInParent<UI_ChallengeTab>();
        if (tab && _stage != null)
        {
            tab.UpdateMissionInfo(_stage);
        }
        if (MainGUI.Instance)
        {
            MainGUI.Instance.UpdateData();
        }
        Close();
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
