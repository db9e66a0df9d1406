using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage HUD. Other scripts reach its widgets through Instance; its coroutines outlive the
/// objects that start them (the ship, pooled bullets).
/// </summary>
public class GameGUI : MonoBehaviour
{
    public static GameGUI Instance;
    // Set while a window (pause, revive, dialog, tutorial, boost shop) holds the game.
    public static bool isPaused;

    public Canvas MainCanvas;
    public Camera UICamera;

    [Header("Ship")]
    public Image UI_HP;
    public Image UI_HPShild;
    public Text UI_Scores;
    public Text UI_Time;
    public Text UI_Coins;
    public Text ScoresGUI;
    public Image UI_BossHP;

    [Header("Colour balls")]
    public RectTransform CollectSlots;
    public Image[] SuperPic;
    public GameObject OrbGreenPref;
    public GameObject OrbYelowPref;
    public GameObject OrbRedPref;
    public GameObject OrbFailurePrefab;
    public GameObject OrbGreenReady;
    public GameObject OrbYelowReady;
    public GameObject OrbRedReady;
    public Button GreenB;
    public Button YellowB;
    public Button RedB;

    [Header("Controls")]
    public RectTransform BoostButtons;
    public RectTransform TouchPointer;
    public RectTransform BoostPointer;
    public float BoostButtonsAnimTime = 0.3f;
    public float BoostButtonXMin = 100f;
    public float BoostButtonXMax = 300f;
    public GameObject PauseArt;
    // The pause window; it destroys itself when closed, so each pause opens a new one.
    public GameObject PausePrefab;

    [Header("Windows")]
    public UI_Pnl_Revive Revive;
    public UI_Pnl_MissionComplete MissionComplete;
    public PlaySound StageMusic;

    void Awake()
    {
        Instance = this;
        isPaused = false;
        if (Revive) Revive.gameObject.SetActive(false);
        // The boss bar shows only when a boss comes.
        if (UI_BossHP && UI_BossHP.rectTransform.parent && UI_BossHP.rectTransform.parent.parent)
            UI_BossHP.rectTransform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// The pause button's handler: opens the pause window over the HUD.
    /// </summary>
    public void Pause()
    {
        if (isPaused || !PausePrefab) return;
        GameObject p = Instantiate(PausePrefab);
        p.transform.SetParent(transform, false);
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }
}
