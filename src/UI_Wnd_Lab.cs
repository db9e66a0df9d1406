using UnityEngine;

/// <summary>
/// The lab window, made by MainGUI.Lab and destroyed on Close. Its mod and core cards read the
/// canvas, the drag selector and the info popups from here.
/// </summary>
public class UI_Wnd_Lab : MonoBehaviour
{
    public static UI_Wnd_Lab Instance;

    public float EndDragModSpeed = 10;  // скорость возврата карточки мода после перетаскивания
    public Canvas Canv;
    public GameObject Selector;

    public GameObject ModNotAvailable;  // префабы всплывающих окон
    public GameObject ModInfo;
    public GameObject CoreInfo;

    void Awake()
    {
        Instance = this;
        if (!Canv)
        {
            Canv = GetComponent<Canvas>();
        }
        if (Selector)
        {
            Selector.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Close()
    {
        if (MainGUI.Instance)
        {
            if (MainGUI.Instance.CloseWinSound)
            {
                MainGUI.Instance.CloseWinSound.Play();
            }
            GameEnvironment.Save();
            MainGUI.Instance.UpdateData();
        }
        Destroy(gameObject);
    }
}
