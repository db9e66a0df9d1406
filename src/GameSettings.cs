using UnityEngine;

/// <summary>
/// Scene-wide game settings, kept across scene loads: the main menu's scene name and the
/// results window prefab that a stage shows at its end (UI_Wnd_FinalStat.Instantiate). A copy
/// met in a later scene gives way to the first one.
/// </summary>
public class GameSettings : MonoBehaviour
{
    public static GameSettings Instance;

    public string MainMenuName = "MainMenu";   //Сцена главного меню
    public GameObject FinalCheck;              //Префаб окна итогов уровня

    void Awake()
    {
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
