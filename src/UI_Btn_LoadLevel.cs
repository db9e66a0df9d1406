/*
 * Opens a stage info window for LevelName on click: a new copy of MainGUI's StageInfo prefab is
 * placed under MainGUI, given its UI camera and handed the scene name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_Btn_LoadLevel : MonoBehaviour {

    public string LevelName = string.Empty;
    private MainGUI mainGui;

    private void Start()
    {
        Button b = GetComponent<Button>();
        b.onClick.AddListener(OnClick);
        mainGui = MainGUI.Instance;
    }

    public void OnClick()
    {
        GameObject StageInfoInstance = Instantiate(mainGui.StageInfo);
        StageInfoInstance.transform.SetParent(mainGui.transform);
        StageInfoInstance.GetComponent<Canvas>().worldCamera = mainGui.UI2Camera;
        StageInfoInstance.GetComponent<UI_Wnd_StageInfo>().LevelName = LevelName;
    }
}
