using UnityEngine;

/// <summary>
/// The hangar screen. ActiveObj, set by MainGUI.ShowHungar before the hangar loads, is shown when
/// the hangar starts. ModInfo is the panel that shows a chosen or dropped mod card. Close goes back
/// to the main menu's scene.
/// </summary>
public class UI_Hungar : MonoBehaviour
{
    public static UI_Hungar Instance;
    public static GameObject ActiveObj;

    public UI_Hungar_ModInfo ModInfo;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (ActiveObj)
        {
            ActiveObj.SetActive(true);
        }
        ActiveObj = null;
    }

    public void Close()
    {
        Application.LoadLevel(GameSettings.Instance.MainMenuName);
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
