/*
 * Shows the end-of-stage results window: it counts up score and coins, fills mission bars, awards
 * stars and rank progress, and sends the player either back to the menu or into the next run.
 * Start loads an empty scene while keeping the HUD object alive, then _OnEnable subscribes to the
 * AdsFinalCheck events and UpdateData fills the panels and starts a chain of coroutines that take
 * turns through the ShowCounter token. Rewards reach GameEnvironment as each counter finishes, or
 * through GetLoot when the player leaves, and the addScore and addCoins flags keep either amount
 * from being credited twice. Before either exit, a rate panel, banner or interstitial flagged by
 * the ad events is shown first, then the next scene loads and the HUD object is destroyed together
 * with this window.
 */
using Heyzap;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public class UI_Wnd_FinalStat : MonoBehaviour
{
    /// <summary>
    /// Seconds of fill animation per whole bar; a bar that rises by 0.4 takes 0.4 × 0.5 = 0.2 s at
    /// the default value.
    /// </summary>
    public float ProgressBarSpeedUp = 0.5f;
    public float ProgressBarTimeShow = 2f;
    /// <summary>
    /// Used twice: as seconds per whole bar when a OneTime bar drains, and as the pause after a
    /// completed mission.
    /// </summary>
    public float ProgressBarSpeedDown = 1f;
    /// <summary>
    /// Length, in unscaled seconds, of each number count-up.
    /// </summary>
    public float ProgressCountersTime = 100f;
    public float BetweenResTime = 1f;
    /// <summary>
    /// Cleared once CounterProgress has credited the stage score, so GetLoot does not add it again.
    /// </summary>
    private bool addScore = true;
    private bool addCoins = true;
    /// <summary>
    /// Mission progress is pushed to the stage once, by the first mission bar to get its turn or,
    /// if none did, by Close or StartStage.
    /// </summary>
    private bool UpdStgMiss = true;

    public static UI_Wnd_FinalStat Instance;
    public GameObject HyperSpace;

    public Text Coins;
    public Text Score;
    public Text Title;
    public Text Nom;
    public Text Energy;

    public GameObject Win;
    public GameObject WinBack;
    public GameObject Lose;
    public GameObject LoseBack;

    public GameObject ScoreUp;
    public GameObject ScoreDown;
    public GameObject CoinsUp;
    public GameObject CoinsDown;

    public Sprite FullStar;
    public Image[] Progress;

    public UI_ChallengeTab MissionTab;
    public Animator Anim;
    public PlaySound SoundClose;
    public PlaySound SoundPlay;

    public float CloseDelay;

    public GameObject RatePanel;

    public UITopSplash Splash;

    public Text Box;
    public Text Nrg;
    public Text Cry;

    public GameObject CryFx;
    public RectTransform CryResp;    
    public RectTransform CryPos;
    
    public GameObject NrgFx;
    public RectTransform NrgResp;
    public RectTransform NrgPos;

    public float FxTime;

    public GameObject BanerPref;

    public GameObject LoadScr;

    public Image ShipPic;


    private StageInfoData _stage;
    private int StarCount;
    private int CurRank;
    private int CurRankProgress;

    private bool isShowCounter = false;
    private bool inHyper = false;
    private bool showX2 = false;
    private bool NeedRate;
    private bool NeedAds = false;
    private bool NeedBaner = false;
    private bool needPreview;
    /// <summary>
    /// Turn token for the result coroutines: each one waits until this equals its order number and
    /// increments it when done, so the steps run strictly one after another.
    /// </summary>
    public int ShowCounter = 0;
    public Button BtnX2;

    bool IsShowADS = false;

	public static void Instantiate()
	{
        // The window is parented under the HUD object, so it shares that object's lifetime and is
        // destroyed with it in Close and Strt.
        GameObject window = Instantiate(GameSettings.Instance.FinalCheck);
        window.transform.SetParent(GameGUI.Instance.transform);
        // The canvas needs the UI camera to render once it has a new parent.
        window.GetComponent<Canvas>().worldCamera = GameGUI.Instance.UICamera;
	}
    public void Start()
    {
        // The double-coins offer is shown only while a connection is available; OnApplicationPause
        // checks this again on resume.
        BtnX2.gameObject.SetActive(CheckInternet.getInternetConnect());

        HZIncentivizedAd.InitReceiver();
        HZIncentivizedAd.Fetch();

        // The HUD, and with it this window, survives the switch to the empty scene, which removes
        // the finished stage from behind the results.
        GameObject.DontDestroyOnLoad(GameGUI.Instance.gameObject);
        Application.LoadLevel("EmptyScene");
        _OnEnable();
    }
    public void OnDestroy()
    {
        if (Instance == this) Instance = null;

        AdsFinalCheck.onHHBanerToShow -= ShowBaner;
        AdsFinalCheck.onRateUsToShow -= ShowRate;
        AdsFinalCheck.onAdsToShow -= onShowAds;
    }

    public void CoinsX2()
    {
        // The reward can be claimed once, and only after the sequence has passed the box step
        // (token 10 or above). By then the coins counter has finished and cleared addCoins.
        if (showX2 || ShowCounter < 10) return;

        HZIncentivizedAd.Fetch();
        // When the video completes, the stage coins are doubled. For 50 coins, the label counts
        // from 50 to 100, the profile gains another 50 on top of the 50 already credited, and the
        // stage value becomes 100.
        HZIncentivizedAd.AdDisplayListener listener = delegate (String state, String tag)
        {
            if (showX2) return;

            if (state.Equals("incentivized_result_complete"))
            {
               StartCoroutine(Counter(Coins, StageEnviroment.Coins, StageEnviroment.Coins * 2));
                GameEnvironment.Coins += StageEnviroment.Coins;
                StageEnviroment.Coins *= 2;
                showX2 = true;
                BtnX2.gameObject.SetActive(false);
            }
        };

        HZIncentivizedAd.SetDisplayListener(listener);

        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        else
        {
            // No video is ready, so the button is hidden instead of being left in place doing
            // nothing.
            BtnX2.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Waits one real second, then animates the label from strt to end over ProgressCountersTime
    /// unscaled seconds, truncating each interpolated value to an int.
    /// </summary>
    private IEnumerator Counter(Text Txt, int strt, int end)
    {
        yield return new WaitForSecondsRealtime(1f);
        float time = 0;
        while (time < ProgressCountersTime)
        {
            time += Time.unscaledDeltaTime;
            Txt.text = ((int)(Mathf.Lerp(strt, end, time / ProgressCountersTime))).ToString();
            yield return null;
        }
        if (MainGUI.Instance) MainGUI.Instance.UpdateData();
    }
    private void ShowRate()
    {
        NeedRate = true;
        AdsClose();
    }
    public void _OnEnable() 
    {
        // Registers this window as the singleton and subscribes to the ad events; OnDestroy
        // reverses both steps, so the two must stay paired.
        Instance = this;
        ShipPic.sprite = GameEnvironment.CurrentShip.GetComponent<ShipContol>().MainPic;
        AdsFinalCheck.onHHBanerToShow += ShowBaner;
        AdsFinalCheck.onRateUsToShow += ShowRate;
        AdsFinalCheck.onAdsToShow += onShowAds;
        RenderSettings.fog = false;
	    // If no menu stage is set, the stage is looked up by the name of the scene that is loaded
	    // at this moment.
	    if(GameEnvironment.MenuActiveStage == null)
	    {
		    GameEnvironment.MenuActiveStage = GameEnvironment.DataBase.GetStageById(Application.loadedLevelName);
	    }
        if (MainGUI.Instance)
        {
            MainGUI.Instance.Top.gameObject.SetActive(true);
            if (UI_Energy.Instance) UI_Energy.Instance.SinkTimer();
		    MainGUI.Instance.UpdateData();
        }
        // A stage counts as won if it was won or if the tech panel's all-win flag is set;
        // UpdateData reads this to pick the win or lose art.
        StageEnviroment.Win = StageEnviroment.Win || UI_TechPanel.AllWin;
        UpdateData();
        // Scene objects listed by the camera slider are hidden so they do not show behind the
        // results.
        if(CameraSlider.Instance && CameraSlider.Instance.HideOnFinalCheck != null && CameraSlider.Instance.HideOnFinalCheck.Length > 0)
        {
            foreach(var Go in CameraSlider.Instance.HideOnFinalCheck) if(Go) Go.SetActive(false);
        }

        inHyper = false;
    }
    private void onShowAds()
    {
        HZInterstitialAd.InitReceiver();
        HZInterstitialAd.Fetch();
        NeedAds = true;
        AdsClose();

    }
    public void OnDisable()
    {
        if (UI_Energy.Instance) UI_Energy.Instance.OnDisable();
    }

	

    private void UpdateData()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            StageEnviroment.MissionCountersLog();
        }
        // From here on, _stage holds the finished stage; the close and restart paths use it after
        // StageEnviroment.Current is cleared.
        _stage = StageEnviroment.Current;

        if(Social.localUser.authenticated)
        {
            GameEnvironment.CheckStageAchivement();
            Debug.Log("### Report score ###");
            Social.ReportScore(GameEnvironment.Scores + StageEnviroment.Scores, "LEADERBOARD_ID", null);
        }

        Coins.text = StageEnviroment.Coins.ToString();
        Score.text = StageEnviroment.Scores.ToString();
        // The previous result is kept per stage and difficulty under a key made of the stage id,
        // the type name and a suffix. The arrows compare the current run with that result, and the
        // new values replace it straight away.
        int LastScore = GameEnvironment.LoadInt(_stage.Id + _stage.type.ToString() + "_LastScore");
        int LastCoins = GameEnvironment.LoadInt(_stage.Id + _stage.type.ToString() + "_LastCoins");

        bool ScoreUps = (LastScore < StageEnviroment.Scores);
        bool ScoreDowns = (LastScore > StageEnviroment.Scores);
        bool CoinsUps = (LastCoins < StageEnviroment.Coins);
        bool CoinsDowns = (LastCoins > StageEnviroment.Coins);

        GameEnvironment.SaveInt(_stage.Id + _stage.type.ToString() + "_LastScore", StageEnviroment.Scores);
        GameEnvironment.SaveInt(_stage.Id + _stage.type.ToString() + "_LastCoins", StageEnviroment.Coins);

        ScoreUp.SetActive(ScoreUps);
        ScoreDown.SetActive(ScoreDowns);
        CoinsUp.SetActive(CoinsUps);
        CoinsDown.SetActive(CoinsDowns);

        // A run shows as won only if Win is set and Lose is not, so a run with both flags set
        // counts as lost.
        bool won = StageEnviroment.Win && !StageEnviroment.Lose;
        Win.SetActive(won);
        WinBack.SetActive(won);
        Lose.SetActive(!won);
        LoseBack.SetActive(!won);

        // The "00" format pads to two digits, so an energy cost of 7 reads "07".
        Energy.text = _stage.EnergyCost.ToString("00");
        Title.text = GameEnvironment.GetTextValue(_stage.Title);
		Nom.text = StageEnviroment.Current.Number;

        MissionTab.Type = _stage.type;
        MissionTab.UpdateMissionInfo(_stage);
        StarCount = _stage.MissionsProgress();
        ProgressStars(StarCount);

        CurRank = GameEnvironment.Rank;
        CurRankProgress = GameEnvironment.CalcRankProgress(CurRank);

        // Each resource row (crystals, energy, boxes) is hidden when the run earned none of it.
        // The row is the label's grandparent.
        if (StageEnviroment.Crystals == 0)
        {
            Cry.transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            Cry.transform.parent.parent.gameObject.SetActive(true);
            Cry.text = StageEnviroment.Crystals.ToString("00");
        }
        if (StageEnviroment.Energy == 0)
        {
            Nrg.transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            Nrg.transform.parent.parent.gameObject.SetActive(true);
            Nrg.text = StageEnviroment.Energy.ToString("00");
        }
        if (StageEnviroment.Specials.Count == 0)
        {
            Box.transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            Box.transform.parent.parent.gameObject.SetActive(true);
            Box.text = StageEnviroment.Specials.Count.ToString("00");
        }

        // The stage kill count is added here, each time UpdateData runs.
        GameEnvironment.KillCount += StageEnviroment.DestroyEnemy;

        if (MainGUI.Instance) MainGUI.Instance.UpdateData();

        AdsFinalCheck.ShowAds();
        // The token is reset just before the chain starts: 0 score, 1 coins, 2–6 the five mission
        // bars, 7 energy, 8 crystals, 9 box, 10 a final 2 s pause that leaves the token at 11.
        ShowCounter = 0;

        StartCoroutine(CounterProgress(Score, StageEnviroment.Scores, 0,0));
        StartCoroutine(CounterProgress(Coins, StageEnviroment.Coins, 1,1));

        // Indexes 0–4 are used, so MissionTab must hold at least five missions.
        StartCoroutine(ProgressBarUp(MissionTab.Missions[0], 2));
        StartCoroutine(ProgressBarUp(MissionTab.Missions[1], 3));
        StartCoroutine(ProgressBarUp(MissionTab.Missions[2], 4));
        StartCoroutine(ProgressBarUp(MissionTab.Missions[3], 5));
        StartCoroutine(ProgressBarUp(MissionTab.Missions[4], 6));
        StartCoroutine(ResProgress(Nrg, StageEnviroment.Energy, 7, 1));
        StartCoroutine(ResProgress(Cry, StageEnviroment.Crystals, 8, 0));
        StartCoroutine(BoxOpen(9));
        StartCoroutine(StopRec(10));

    }

    public void ShowBaner()
    {
        NeedBaner = true;
        AdsClose();
    }
    /// <summary>
    /// Spawns a panel that survives scene loads and suspends the caller until that panel is
    /// destroyed; Unity's destroyed-object check ends the loop.
    /// </summary>
    private IEnumerator showBaner(GameObject Pref)
    {        
        var ObjBaner = Instantiate(Pref);
        GameObject.DontDestroyOnLoad(ObjBaner);

        while (ObjBaner)
        {
            yield return null;
        }
        AdsClose();
        yield break;
    }
    public void AdsClose()
    {
        if(ShowCounter == -1) ShowCounter = 0;
    }

    private void GetFx(GameObject FxPrefab, Transform tr, int FxCount, RectTransform FxEndPoint)
    {
        GameObject FX = GameEnvironment.Instantiate_IAP_FX(FxPrefab, tr);
        if (!FX) return;
        UIRespawn respawn = FX.GetComponent<UIRespawn>();
        if (respawn)
        {
            respawn.Count = FxCount;
            respawn.EndPoint = FxEndPoint;
            respawn.DeleteAfterEnd = true;
        }
        FX.transform.parent = FX.transform.parent.parent.parent;
    }
    /// <summary>
    /// Takes its turn in the sequence and passes the token on without animating anything.
    /// </summary>
    private IEnumerator ResProgress(Text txt, int count, int order, int GameEnv)
    {
        while (ShowCounter != order) yield return null;
        ShowCounter++;
        yield break;
    }
    private IEnumerator BoxOpen(int order)
    {
        while (ShowCounter != order) yield return null;
        ShowCounter++;
        yield break;
    }
    private IEnumerator StopRec(int order)
    {
        while (ShowCounter != order) yield return null;
        // Keeps the token at 10 for two real seconds before moving it to 11.
        yield return new WaitForUnscaledSeconds(2f);
        ShowCounter++;

    }
    /// <summary>
    /// Gives the first stageProgress star images the full-star sprite, so the count must not exceed
    /// Progress.Length; stars past it are left as they are.
    /// </summary>
    private void ProgressStars(int stageProgress)
    {
        if (FullStar)
        {
            for (int i = 0; i < stageProgress; i++)
            {
                Progress[i].sprite = Instantiate(FullStar);
            }
        }
    }

    /// <summary>
    /// The label shows 0 until this counter's turn, then counts up to count. When done, it credits
    /// the amount to the profile score (GameEnv 0) or coins (GameEnv 1) and clears the matching add
    /// flag.
    /// </summary>
    private IEnumerator CounterProgress(Text Txt, int count, int order, int GameEnv)
    {
        Txt.text = "0";
        while (ShowCounter != order) yield return null;
        isShowCounter = true;
        float time = 0;
        while (time < ProgressCountersTime)
        {
            time += Time.unscaledDeltaTime;
            Txt.text = ((int)(Mathf.Lerp(0, count, time / ProgressCountersTime))).ToString();
            yield return null;
        }
        if(GameEnv == 0)
        {
            GameEnvironment.Scores += count;
            addScore = false;
        }
        if(GameEnv == 1)
        {
            GameEnvironment.Coins += count;
            addCoins = false;
        }
        if (MainGUI.Instance) MainGUI.Instance.UpdateData();

        ShowCounter++;
        isShowCounter = false;
    }

    private IEnumerator ProgressBarUp(ChallengeMission Mission, int order)
    {
        while (order != ShowCounter) yield return null;

        if (UpdStgMiss)
        {
            _stage.UpdateMissionProgress();
            UpdStgMiss = false;
        }

        // The bar animates from its current fill to progress divided by the target, capped at 1;
        // with 3 of 5 done the target fill is 0.6.
        float StartAmount = Mission.Progress.fillAmount;
        float EndAmount = Mathf.Min(1, ((float)Mission.Mission.Progress / Mission.Mission.Count));
        // A rise under one percent, or a drop, skips the animation and passes the turn on at once.
        if (EndAmount - StartAmount < 0.01f)
        {
            ShowCounter++;
            yield break;
        }
        isShowCounter = true;
        float Atime = (EndAmount - StartAmount) * ProgressBarSpeedUp;
        float time = 0;
        while (time < Atime)
        {
            time += Time.unscaledDeltaTime;
            Mission.Progress.fillAmount = Mathf.Lerp(StartAmount, EndAmount, time / Atime);
            yield return null;
        }
        Mission.Progress.fillAmount = EndAmount;
        // A OneTime mission that is still incomplete loses its progress. It is shown briefly,
        // drains back to zero, and the stored progress is reset.
        if (Mission.Mission.Type == ChallengeType.OneTime && EndAmount < 1)
        {
            time = 0;
            while (time < ProgressBarTimeShow)
            {
                time += Time.unscaledDeltaTime;
                yield return null;
            }
            // The drain lasts in proportion to the fill; the loop stops once the lerp reaches 0,
            // which happens when time reaches Atime.
            Atime = EndAmount * ProgressBarSpeedDown;
            time = 0;
            while (Mission.Progress.fillAmount > 0)
            {
                time += Time.unscaledDeltaTime;
                Mission.Progress.fillAmount = Mathf.Lerp(EndAmount, 0, time / Atime);
                yield return null;
            }
            Mission.Mission.Progress = 0;
            Mission.Progress.fillAmount = 0;
        }

        // A full bar counts as a completed mission. A completion effect plays, then a placeholder
        // takes the row's place as first sibling and the row is hidden.
        if (Mission.Progress.fillAmount == 1)
        {
            GameObject go = Instantiate(GameEnvironment.DataBase.CompletePref);
            go.transform.SetParent(Mission.Progress.transform.parent.parent);
            go.transform.SetAsLastSibling();
            go.transform.localPosition = Mission.Progress.transform.parent.localPosition;
            go.transform.localScale = Vector3.one;

            Mission.Progress.fillAmount = 0;
            yield return new WaitForUnscaledSeconds(0.5f);
            Transform mis = Mission.Progress.transform.parent;
            go = Instantiate(GameEnvironment.DataBase.NoMissionPref);
            go.transform.parent = mis.parent.parent;

            go.transform.position = mis.parent.position;
            go.transform.localScale = Vector3.one;
            go.transform.SetAsFirstSibling();

            mis.transform.parent.gameObject.SetActive(false);

            // Completing a mission adds a star and a rank point. When the points reach
            // PointOnRank, the rank goes up, the points reset to 0 and the sequence pauses two
            // real seconds.
            StarCount++;
            CurRankProgress++;

            if (CurRankProgress == GameEnvironment.PointOnRank)
            {
                CurRank++; CurRankProgress = 0;
                if (UI_Pnl_Rank.Instance)
                {
                    UI_Pnl_Rank.Instance.SetNewRank(CurRank);
                }
                time = 0;
                while (time < 2f)
                {
                    time += Time.unscaledDeltaTime;
                    yield return null;
                }

            }

            if (UI_Pnl_Rank.Instance)
            {
                UI_Pnl_Rank.Instance.SetRank(CurRank, CurRankProgress);
            }
            ProgressStars(StarCount);

            float t = 0f;
            while (t <= ProgressBarSpeedDown)
            {
                t += Time.unscaledDeltaTime;
                yield return null;
            }
        }
        ShowCounter++;
        isShowCounter = false;
        yield break;
    }

    /// <summary>
    /// Reveals val character by character at CharSec characters per second of unscaled time, then
    /// writes the full string so the end is exact.
    /// </summary>
    private IEnumerator PrintText(Text txt, string val, float CharSec)
    {
        txt.text = string.Empty;
        float t = 0f;
        float dt = val.Length / CharSec;

        while (t <= dt)
        {
            t += Time.unscaledDeltaTime;
            int count = (int)Mathf.Lerp(1, val.Length, t / dt);
            if (txt.text.Length < count) txt.text = val.Substring(0, count);
            yield return null;
        }
        txt.text = val;
        yield break;
    }

    public void ToMainMenu()
    {
        // Like a start, the way to the menu collects the loot once; a second tap does nothing.
        if (inHyper) return;
        inHyper = true;
        // Stopping the coroutines cuts off any count-up that has not finished. Its add flag is
        // then still set, so GetLoot credits the amount instead.
        StopAllCoroutines();
        StartCoroutine(Close());
    }
    /// <summary>
    /// Turns each unclaimed special into a reward. A mod not yet enabled is set up on the ship
    /// instead of being counted; otherwise a core is dropped and its stock goes up by one.
    /// </summary>
    private void GetLoot()
    {
        foreach (SpecialLoot loot in StageEnviroment.Specials)
        {
            if (loot.ok) continue;
            Modificator mod = null;
            if (loot.Mod != ModsType.None) mod = GameEnvironment.DataBase.ModList[(int)loot.Mod];
            if (mod != null && !mod.Enabled)
            {
                BoxTrophy.SetupModeOnShip(GameEnvironment.DataBase.ModList[(int)loot.Mod]);
                continue;
            }
            var core = BoxTrophy.DropLoot(loot.Core);
            if (core != null)
            {
                GameEnvironment.DataBase.CoreList[(int)core.Type].Count++;
            }
        }
        GameEnvironment.Energy += StageEnviroment.Energy;
        GameEnvironment.Crystals += StageEnviroment.Crystals; 
        // Score and coins are added only if their count-up did not already credit them.
        if(addCoins)
            GameEnvironment.Coins += StageEnviroment.Coins;
        if(addScore)
            GameEnvironment.Scores += StageEnviroment.Scores;
        
        GameEnvironment.Save();
    }

    /// <summary>
    /// Shows any flagged rate panel, banner and interstitial in that order, each waiting for the
    /// last. Then it settles the stage, collects the loot and returns to scene 0.
    /// </summary>
    IEnumerator Close()
    {
        if (NeedRate)
        {
            yield return showBaner(RatePanel);
        }

        if (NeedBaner)
        {
            yield return showBaner(BanerPref);
        }
        if (NeedAds)
        {
            yield return ShowAds();
        }

        _stage.Fix();
        if (UpdStgMiss) { _stage.UpdateMissionProgress(); UpdStgMiss = false; }
        GetLoot();

        SoundClose.Play();
        if (MainGUI.Instance)
		    MainGUI.Instance.LoadLevelWithScreen(MainGUI.Instance.LoadingScreenPref, 0);
        // The Open flag is switched off for CloseDelay seconds and then back on.
        Anim.SetBool("Open", false);
        float t = 0f;
        while (t <= CloseDelay)
        {
            t += Time.unscaledDeltaTime;
            yield return null;
        }
        Anim.SetBool("Open", true);
        // The stage is cleared only after the loot has been collected, because GetLoot and
        // _stage.Fix still read stage data.
        StageEnviroment.Current = null;

        // With no menu instance to run the loading screen, scene 0 is loaded here and awaited
        // before the HUD is destroyed.
        if (MainGUI.Instance == null)
        {
            yield return Application.LoadLevelAsync(0);
        }

        Destroy(GameGUI.Instance.gameObject);
    }

	/// <summary>
	/// Shows the interstitial and waits until the display listener reports any state at all.
	/// </summary>
	IEnumerator ShowAds () {

        IsShowADS = true;
        
		HZInterstitialAd.AdDisplayListener listener = delegate(string state, string tag) {
            IsShowADS = false;
        };

		HZInterstitialAd.SetDisplayListener(listener);

		HZInterstitialAd.Show();

		while (IsShowADS) {
			yield return null;
		}
	
	}

    public void StartStage()
    {
        _stage.Fix();
        if (UpdStgMiss) { _stage.UpdateMissionProgress(); UpdStgMiss = false; }

        // Without enough energy for the stage, the energy warnings flash and the crystal shop
        // opens; nothing else happens.
        if (GameEnvironment.Energy < StageEnviroment.Current.EnergyCost)
        {
            UI_Pnl_Top.EnergyRedShow();
            Splash.RedShow();
            MainGUI.Instance.ShowIAP_Coins(CrystalShopOpen.FinalEnergyLow);
        }
        else
        {
            // Only the first tap past the energy check collects the loot, spends the energy and
            // starts the launch.
            if (inHyper) return;
            inHyper = true;
            GetLoot();
            Splash.GreenShow(false);
            SoundPlay.Play();
            GameEnvironment.Energy -= StageEnviroment.Current.EnergyCost;
            StopAllCoroutines();
            StartCoroutine(Strt());
        }
    }

    /// <summary>
    /// After the pending ad steps, it resets the stage state and picks the scene for the chosen
    /// difficulty; an empty or unknown choice falls back to the stage id.
    /// </summary>
    IEnumerator Strt()
    {
        if (NeedRate)
        {
            yield return showBaner(RatePanel);
        }
        if (NeedBaner)
        {
            yield return showBaner(BanerPref);
        }
        if (NeedAds)
        {
            yield return ShowAds();
        }
        StageEnviroment.Reset();
        // This wait uses scaled time, unlike the other waits in this window, which use real time.
        yield return new WaitForSeconds(0.7f);
        string stageName = string.Empty;
        switch (_stage.type)
        {
            case ChallengeTabType.Easy: stageName = _stage.EasyLevel;
                break;
            case ChallengeTabType.Medium: stageName = _stage.MediumLevel;
                break;
            case ChallengeTabType.Hard: stageName = _stage.HardLevel;
                break;
            default:
                break;
        }
        if (stageName == string.Empty) stageName = _stage.Id;
        if (MainGUI.Instance)
        {
            MainGUI.Instance.LoadLevelWithScreen(MainGUI.Instance.LoadingScreenPref, stageName);
        }
        else
        {
            yield return Application.LoadLevelAsync(stageName);
        }
        

        Destroy(GameGUI.Instance.gameObject);
    }

    /// <summary>
    /// Regaining focus runs the same ad-close handling as a resume.
    /// </summary>
    public void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            AdsClose();
        }
    }
    public void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            AdsClose();
            // On resume, the double-coins button returns only if the reward is unclaimed and a
            // connection exists.
            BtnX2.gameObject.SetActive(!showX2 && CheckInternet.getInternetConnect());
        }
    }
	public void ToHungar()
	{
		inHyper = false;
		MainGUI.Instance.ShowHungar (null);
        GameGUI.Instance.gameObject.SetActive(false);
        // This window is off with the HUD, so the menu's object waits for the hangar to close.
        MainGUI.Instance.StartCoroutine(WaitHungar());
	}
    /// <summary>
    /// Waits for the hangar to open and then close before turning the HUD back on; the first loop
    /// keeps it from returning before the hangar has appeared.
    /// </summary>
    public IEnumerator WaitHungar()
    {
        while (!UI_Hungar.Instance) yield return null;
        while (UI_Hungar.Instance) yield return null;
        GameGUI.Instance.gameObject.SetActive(true);
        yield break; 

    }
}

public class ProgressBarInfo
{
    public float StartAmount;
    public float EndAmount;
    public bool Drop;
    public bool NextMission;
    public string NextDescription;
    public Text TextDescription;
    public int m_nom;

    public ProgressBarInfo(float start)
    {
        StartAmount = start;
    }
}
