/*
 * Main-menu controller kept as one instance that survives scene loads: Start destroys any later
 * copy, loads GameEnvironment if needed and refreshes the menu. UpdateData is the central refresh.
 * It starts ads and Google Play Games sign-in once, fetches a rewarded ad, and redraws currency,
 * rank, ship picture, shop and sale timers and warnings from GameEnvironment. OnLevelWasLoaded
 * shows the menu again when the main menu scene returns, and saves progress. Button handlers play
 * a click sound and either instantiate child windows bound to UI2Camera or load a scene behind a
 * loading screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Stores;
using UnityEngine;
using UnityEngine.UI;

#region maingui

public class MainGUI : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to reach Start; static callers such as InDev and MiniMTutor reach
    /// the menu through it.
    /// </summary>
    public static MainGUI Instance;
    public Canvas MainMenu;
    public Camera UI2Camera;
    public GameObject StageInfo;
    public GameObject SurvivalInfo;
    public GameObject UnlockStagesPref;
    public UI_Pnl_Top Top;
    public UI_Pnl_Top TopCoCrEn;
    public UI_Pnl_Top TopCoCr;
    public Text[] Coins_UI;
    public Text[] Crystal_UI;
    public UI_Pnl_Rank Rank_UI;
    public Animator Anim;
    public UI_TechPanel tp;
    public GameObject Settings;
    public GameObject InDevelopment;
    public UI_Wnd_IAP IAP_Shop;
    public GameObject LabWin;

    public PlaySound MainSound;

    public PlaySound ButtonSound;
    public PlaySound ErrorSound;
    public PlaySound CloseWinSound;

    public UI_Timer ShopTimer;
    public UI_Timer SaleTimer;
    public GameObject LabComplete;

    public GameObject ScoreWarning;
    public Image ShipPic;
    public GameObject NewMods;

    public AudioListener ALisner;
    public GameObject PlayerInfoPref;
    public GameObject LoadingScreenPref;
    public RectTransform BottomPartAnchor;

    private Camera UI_Camera;
    /// <summary>
    /// Set before the SDKs start, so SDK start-up and sign-in are attempted at most once per
    /// instance, even if sign-in fails.
    /// </summary>
    private bool isAuthenticate;

    /// <summary>
    /// Caches the main menu canvas's world camera on first read, and reads it again if the cached
    /// camera has been destroyed.
    /// </summary>
    public Camera UICamera
    {
        get
        {
            if (!UI_Camera)
            {
                UI_Camera = MainMenu.worldCamera;
            }

            return UI_Camera;
        }
    }

    /// <summary>
    /// Does nothing until a menu instance exists.
    /// </summary>
    public static void InDev()
    {
        if (Instance)
        {
            Instance.InDevelopment.SetActive(true);
        }
    }

    public static void InitInit()
    {
        UI_Win_LeaderBoard.BoardText = "Leader";
        UI_Win_LeaderBoard.WinText = "Winer";
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        // A second menu (for example one placed in a reloaded scene) removes itself at once and
        // returns before touching Instance or shared data.
        if (Instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        if (!GameEnvironment.loaded)
        {
            GameEnvironment.Load();
        }

        // Instance is assigned before UpdateData so that calls made during the refresh already see
        // this object.
        Instance = this;
        UI_Wnd_IAP.Instance = IAP_Shop;

        DontDestroyOnLoad(gameObject);
        UpdateData();
    }

    private void Authenticate()
    {
        Debug.LogFormat("Authenticate isAuthenticate={0},isFirstStart={1}",isAuthenticate, GameEnvironment.isFirstStart);
        // Skipped on the player's first start; a later UpdateData call retries once isFirstStart
        // is false.
        if (isAuthenticate || GameEnvironment.isFirstStart)
        {
            return;
        }
        isAuthenticate = true;
        Debug.Log("Start Heyzap");
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);

        Heyzap.HZIncentivizedAd.InitReceiver();

        GooglePlayGames.BasicApi.PlayGamesClientConfiguration PlayGamesClient = 
            new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
                .EnableSavedGames().Build();

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(PlayGamesClient);

        GooglePlayGames.PlayGamesPlatform.Activate();

        ((GooglePlayGames.PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI ("YOUR_LEADERBOARD_ID");
        Debug.LogFormat("Social.localUser.authenticated={0}", Social.localUser.authenticated);
        // The result arrives in SocLogin, which loads the game whether or not sign-in worked.
        Social.localUser.Authenticate (SocLogin);
    }

    /// <summary>
    /// Picks the highest rank tier reached, for example Rank 12 gives StartSale(10) and Rank 3
    /// starts nothing.
    /// </summary>
    private void CheckSale()
    {
        if (GameEnvironment.Rank >= 15)
        {
            StartSale(15);
        }
        else if (GameEnvironment.Rank >= 10)
        {
            StartSale(10);
        }
        else if (GameEnvironment.Rank >= 4)
        {
            StartSale(4);
        }
    }

    /// <summary>
    /// Each tier's key "IapSale"+v goes from "No" to "Start" to "End", so each tier's sale can
    /// start only once.
    /// </summary>
    private void StartSale(int v)
    {
        // When HShipStatus[2] is nonzero, the current sale is ended the same way as StopSale and
        // no new one starts.
        if (GameEnvironment.HShipStatus[2] != 0)
        {
            int s = PlayerPrefs.GetInt("CurrentSale", 0);
            PlayerPrefs.SetInt("CurrentSale", 0);
            PlayerPrefs.SetString("IapSale" + s, "End");
            PlayerPrefs.SetString("SaleTimer", 0.ToString());
            GameEnvironment.SaleTimer = 0;
            return;
        }
        if (PlayerPrefs.GetString("IapSale" + v, "No") == "No")
        {
            PlayerPrefs.SetString("IapSale" + v, "Start");
            PlayerPrefs.SetInt("CurrentSale", v);
            // The sale lasts 24 hours from now; the end time is stored in ticks and saved as a
            // string.
            GameEnvironment.SaleTimer = DateTime.Now.AddDays(1).Ticks;
            PlayerPrefs.SetString("SaleTimer", GameEnvironment.SaleTimer.ToString());
            Instantiate(Resources.Load("MainMenuWindows/Baner Sale"));
        }
    }

    public void UpdateData()
    {
        // Without a current ship nothing is refreshed, and sign-in is not attempted either.
        if (!GameEnvironment.CurrentShip)
        {
            return;
        }
        Authenticate();

        Heyzap.HZIncentivizedAd.Fetch();

        foreach (var a in Coins_UI)
        {
            // Pads to seven digits, so 42 coins shows as 0000042.
            a.text = GameEnvironment.Coins.ToString("0000000");
        }
        foreach (var a in Crystal_UI)
        {
            a.text = GameEnvironment.Crystals.ToString("0000000");
        }

        if (Rank_UI)
        {
            Rank_UI.UpdateData();
        }
        // Both timers are first reset to stopped and hidden, then re-armed below only when time
        // remains.
        ShopTimer.EndTime = 0;
        ShopTimer.Stop = true;
        ShopTimer.noStart = true;
        ShopTimer.Art.SetActive(false);
        LabComplete.SetActive(false);
        // A positive value restarts the shop timer with that amount; zero or less shows
        // LabComplete instead.
        int showShopTimer = AdsTimeLine.NextShowTime();
        if (showShopTimer > 0)
        {
            ShopTimer.Art.SetActive(true);
            ShopTimer.noStart = false;
            ShopTimer.ReStart(0, 0, showShopTimer);
        }
        else
        {
            LabComplete.SetActive(true);
        }

        SaleTimer.EndTime = 0;
        SaleTimer.Stop = true;
        SaleTimer.noStart = true;
        SaleTimer.Art.SetActive(false);
        // CheckSale runs after the reset and before GameEnvironment.SaleTimer is read, so a sale
        // started or ended here shows in this same refresh.
        CheckSale();
        if (GameEnvironment.SaleTimer > 0)
        {
            SaleTimer.Stop = false;
            SaleTimer.Art.SetActive(true);
            SaleTimer.EndTime = GameEnvironment.SaleTimer;
        }

        ShipPic.sprite = GameEnvironment.CurrentShip.GetComponent<ShipContol>().MainPic;

        if (NewMods)
        {
            NewMods.SetActive(GameEnvironment.HasNewMods());
        }

        ScoreWarning.SetActive(false);

        // Shown only above 10000 points while signed in, until ShowBoard stores ScoreWarning = 1,
        // after which it never reappears.
        if (GameEnvironment.Scores > 10000 && PlayerPrefs.GetInt("ScoreWarning", 0) == 0 && Social.localUser.authenticated)
        {
            ScoreWarning.SetActive(true);
        }
    }

    /// <summary>
    /// Same swap as the zero branch in UpdateData, for when the running shop timer finishes.
    /// </summary>
    public void ShopTimerDone()
    {
        LabComplete.SetActive(true);
        ShopTimer.Art.SetActive(false);
    }

    #region ONSIDE

    /// <summary>
    /// Marking the tier "End" keeps StartSale from offering it again.
    /// </summary>
    public void StopSale()
    {
        int s = PlayerPrefs.GetInt("CurrentSale", 0);
        PlayerPrefs.SetInt("CurrentSale", 0);
        PlayerPrefs.SetString("SaleTimer", 0.ToString());
        GameEnvironment.SaleTimer = 0;
        PlayerPrefs.SetString("IapSale" + s, "End");
    }

    #endregion

    /// <summary>
    /// Stage UIs are re-initialised and time scale is reset after every scene load, not only the
    /// main menu, because a scene can leave time paused (SelectControlType sets it to 0).
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        if (Instance != null && GameSettings.Instance != null)
        {
            if (Application.loadedLevelName == GameSettings.Instance.MainMenuName)
            {
                SetActivMainMenu(true);
                Top.gameObject.SetActive(true);
                TopCoCr.gameObject.SetActive(false);
                TopCoCrEn.gameObject.SetActive(false);
            }
            // Achievements are checked only while signed in; OnDisable checks them without this
            // test.
            if (Social.localUser.authenticated)
            {
                GameEnvironment.CheckGlobalAchivement();
            }
            GameEnvironment.Save();
        }

        Time.timeScale = 1f;

        foreach (StageInfoData stage in GameEnvironment.DataBase.Stages)
        {
            if (stage.UI != null)
            {
                stage.UI.Init();
            }
        }
    }

    public void SetActivMainMenu(bool activ)
    {
        // UICamera is read here, so MainMenu must already have its world camera set.
        MainMenu.gameObject.SetActive(activ);
        UICamera.gameObject.SetActive(activ);
        if (activ)
        {
            UpdateData();
            MainSound.Play();
        }
        else
        {
            MainSound.Stop();
        }
    }

    #region unity event

    /// <summary>
    /// Checks achievements and saves each time the menu is disabled, including when it is torn
    /// down.
    /// </summary>
    public void OnDisable()
    {
        GameEnvironment.CheckGlobalAchivement();
        GameEnvironment.Save();
    }

    #endregion

    public void Update()
    {
        // Unscaled time keeps both play-time counters running while the game is paused with
        // timeScale 0.
        GameEnvironment.InGameTime += Time.unscaledDeltaTime;
        GameEnvironment.GameTime += Time.unscaledDeltaTime;

        // The shared top bar parent is visible only while at least one of its three variants is
        // active.
        Top.transform.parent.gameObject.SetActive
        (
            Top.gameObject.activeSelf ||
            TopCoCr.gameObject.activeSelf ||
            TopCoCrEn.gameObject.activeSelf
        );
    }

    #region main menu button fun

    public void Lab()
    {
        ButtonSound.Play();
        GameObject lab = Instantiate(LabWin);
        lab.transform.SetParent(this.transform);
        lab.GetComponent<Canvas>().worldCamera = UI2Camera;
    }

    public void Tech()
    {
        if (tp)
        {
            tp.gameObject.SetActive(true);
        }
    }

    public void ShowSettings()
    {
        ButtonSound.Play();
        GameObject settings = Instantiate(Settings);
        settings.transform.SetParent(this.transform);
        settings.GetComponent<Canvas>().worldCamera = UI2Camera;
    }

    public void ShowPlayerInfo()
    {
        ButtonSound.Play();
        GameObject playerInfo = Instantiate(PlayerInfoPref);
        playerInfo.transform.SetParent(this.transform);
        playerInfo.GetComponent<Canvas>().worldCamera = UI2Camera;
    }

    public void ShowHungar()
    {
        ShowHungar(null);
    }

    /// <summary>
    /// The object is kept in the static UI_Hungar.ActiveObj so the next scene can read it after
    /// this scene unloads.
    /// </summary>
    public void ShowHungar(GameObject ActiveObject = null)
    {
        ButtonSound.Play();
        UI_Hungar.ActiveObj = ActiveObject;
        LoadLevelWithScreen(LoadingScreenPref, "hungar");
    }

    public void LoadLevelWithScreen(GameObject Pref, string nm)
    {
        Instantiate(Pref);
        StartCoroutine(LoadLevelDelayed(nm));
    }

    /// <summary>
    /// This overload instantiates LoadingScreenPref whatever Pref is passed.
    /// </summary>
    public void LoadLevelWithScreen(GameObject Pref, int nom)
    {
        Instantiate(LoadingScreenPref);
        StartCoroutine(LoadLevelDelayed(nom));
    }

    /// <summary>
    /// Waits one frame and then half a second of unscaled time so the loading screen can appear
    /// even while paused; the string version below waits a full second.
    /// </summary>
    private IEnumerator LoadLevelDelayed(int nm)
    {
        yield return null;
        float t = 0;
        while (t < 0.5f)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        yield return Application.LoadLevelAsync(nm);
    }

    private IEnumerator LoadLevelDelayed(string nm)
    {
        yield return null;
        float t = 0;
        while (t < 1f)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        yield return Application.LoadLevelAsync(nm);
    }

    public void GoSurvival()
    {
        // Below the survival minimum rank the button does nothing, with no sound, unless all
        // stages are unlocked.
        if (GameEnvironment.Rank < GameEnvironment.DataBase.Survival.MinRank && !GameEnvironment.UnlockStages)
        {
            return;
        }

        ButtonSound.Play();
        GameObject go = Instantiate(SurvivalInfo);
        go.transform.SetParent(transform);
        go.GetComponent<Canvas>().worldCamera = UI2Camera;
    }
    #endregion


    #region other menu buttons

    public void EnegryButton()
    {
        ShowIAP_Coins(CrystalShopOpen.Direct);
    }


    public void ShowIAP_Coins()
    {
        ShowIAP_Coins(CrystalShopOpen.Direct);
    }

    public void ShowIAP_Coins(CrystalShopOpen Source)
    {
        ButtonSound.Play();
        IAP_Shop.OpenCoinShop(Source);
    }

    public void ShowIAP_Crystal()
    {
        ShowIAP_Crystal(CrystalShopOpen.Direct);
    }

    public void ShowIAP_Crystal(CrystalShopOpen Source)
    {
        ButtonSound.Play();
        IAP_Shop.OpenCrystalShop(Source);
    }

    public void ShowIAP_Chest()
    {
        ButtonSound.Play();
        IAP_Shop.OpenBoxShop();
    }

    public void ShowIAP_Restore()
    {
        ButtonSound.Play();
        InDev();
    }

    public void RankButton()
    {
        ShowAchive();
    }

    public void ScoreBtn()
    {
        ShowBoard();
    }

    private void ShowBoard()
    {
        ScoreWarning.SetActive(false);
        PlayerPrefs.SetInt("ScoreWarning", 1);
        Debug.Log("Social.ShowLeaderboardUI()");
        Social.ShowLeaderboardUI ();
    }

    private void ShowAchive()
    {
        Debug.Log("Social.ShowAchievementsUI()");
        Social.ShowAchievementsUI ();
    }

    private void SocLogin(bool ok)
    {
        if (ok)
        {
            Debug.Log("GC login is OK");
        }
        else
        {
            Debug.Log("GC login is FAILED");
        }
        GameEnvironment.LoadGame();
    }

    #endregion
}

#endregion
