using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage window of the menu, opened for LevelName (a stage id, or the Survival id). It shows the
/// stage's title, number, description, energy cost and the missions of the chosen tier; Play pays
/// the energy and flies to the tier's scene behind the loading screen. Instance is this window
/// while it is open.
/// </summary>
public class UI_Wnd_StageInfo : MonoBehaviour
{
    public static UI_Wnd_StageInfo Instance;

    public string LevelName;            //Id уровня
    public Text Title;
    public Text Number;
    public Text Description;
    public Text Energy;                 //Стоимость полёта в энергии
    public UI_ChallengeTab MissionTab;  //Миссии выбранной сложности
    public UITopSplash Splash;

    StageInfoData _stage;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Start()
    {
        _stage = GameEnvironment.DataBase.GetStageById(LevelName);
        if (_stage == null)
        {
            Debug.Log("No stage " + LevelName);
            Close();
            return;
        }
        if (Title)
        {
            Title.text = GameEnvironment.GetTextValue(_stage.Title);
        }
        if (Number)
        {
            Number.text = _stage.Number;
        }
        if (Description)
        {
            Description.text = GameEnvironment.GetTextValue(_stage.Description);
        }
        if (Energy)
        {
            Energy.text = _stage.EnergyCost.ToString("00");
        }
        ShowMissions();
    }

    void ShowMissions()
    {
        if (MissionTab)
        {
            MissionTab.Type = _stage.type;
            MissionTab.UpdateMissionInfo(_stage);
        }
    }

    /// <summary>
    /// Tier buttons: 0 Easy, 1 Medium, 2 Hard.
    /// </summary>
    public void SelectTab(int tab)
    {
        if (_stage == null)
        {
            return;
        }
        _stage.type = (ChallengeTabType)Mathf.Clamp(tab, 0, 2);
        ShowMissions();
    }

    public void Play()
    {
        if (_stage == null)
        {
            return;
        }
        if (GameEnvironment.Energy < _stage.EnergyCost)
        {
            UI_Pnl_Top.EnergyRedShow();
            if (Splash)
            {
                Splash.RedShow();
            }
            MainGUI.Instance.ShowIAP_Coins(CrystalShopOpen.Direct);
            return;
        }
        GameEnvironment.Energy -= _stage.EnergyCost;

        StageEnviroment.Reset();
        StageEnviroment.Current = _stage;

        string stageName = string.Empty;
        switch (_stage.type)
        {
            case ChallengeTabType.Easy: stageName = _stage.EasyLevel;
                break;
            case ChallengeTabType.Medium: stageName = _stage.MediumLevel;
                break;
            case ChallengeTabType.Hard: stageName = _stage.HardLevel;
                break;
        }
        // Без сцены для сложности грузится сцена с именем Id уровня
        if (string.IsNullOrEmpty(stageName))
        {
            stageName = _stage.Id;
        }
        MainGUI.Instance.LoadLevelWithScreen(MainGUI.Instance.LoadingScreenPref, stageName);
        MainGUI.Instance.SetActivMainMenu(false);
        MainGUI.Instance.Top.gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
