using System.Collections;
using UnityEngine;

/// <summary>
/// The stage's start point: starts a new run for the loaded level and places the equipped ship
/// here. Revive brings the ship back after a paid revive.
/// </summary>
public class StartLevel : MonoBehaviour
{
    public static StartLevel Instance;
    // The ship is placed and the run is on.
    public static bool IsStarted;

    public ShipContol Ship;

    void Awake()
    {
        Instance = this;
        IsStarted = false;

        // Awake comes before every Start of the stage, so the counters the ship and the boost shop
        // set in their Start belong to this run.
        StageEnviroment.Reset();
        FontainOfCoins.isWork = false;
        CameraSlider.isRevive = false;
        CameraSlider.isGameOver = false;
        // A run left through the pause menu silenced the dialogs, and a dialog still open when
        // the last stage was unloaded never released IsShow; the new run starts with neither.
        UI_ShowDialog.NotShow = false;
        UI_ShowDialog.IsShow = false;

        // The stage of the loaded level, else the one chosen in the menu.
        StageInfoData stage = null;
        if (GameEnvironment.DataBase != null && !string.IsNullOrEmpty(Application.loadedLevelName))
            stage = GameEnvironment.DataBase.GetStageById(Application.loadedLevelName);
        if (stage == null) stage = GameEnvironment.MenuActiveStage;
        if (stage != null) StageEnviroment.Current = stage;
        EnableMissions();
    }

    IEnumerator Start()
    {
        // The ship reads the charges bought in the boost shop in its Start: it comes once the
        // shop has closed.
        while (FindObjectOfType<UI_HyperSpace>()) yield return null;
        if (!Ship) PlaceShip();
        IsStarted = true;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
            IsStarted = false;
        }
    }

    /// <summary>
    /// The missions of the chosen difficulty that are not done yet show their popup when the run
    /// completes them.
    /// </summary>
    void EnableMissions()
    {
        StageInfoData stage = StageEnviroment.Current;
        if (stage == null) return;
        MiniMission[] missions = null;
        switch (stage.type)
        {
            case ChallengeTabType.Easy: missions = stage.Mission1; break;
            case ChallengeTabType.Medium: missions = stage.Mission2; break;
            case ChallengeTabType.Hard: missions = stage.Mission3; break;
        }
        if (missions == null) return;
        foreach (MiniMission m in missions)
        {
            if (m.Progress < m.Count) m.EnableCheck();
        }
    }

    void PlaceShip()
    {
        // Same choice as the boost shop: the equipped one of the three start ships.
        if (!GameEnvironment.CurrentShip && GameEnvironment.HShipStatus != null && GameEnvironment.DataBase != null)
        {
            for (int i = 0; i < GameEnvironment.HShipStatus.Length; i++)
            {
                if (GameEnvironment.HShipStatus[i] == HangarShipStatus.Equiped)
                {
                    GameEnvironment.CurrentShip = (GameObject)Resources.Load(GameEnvironment.DataBase.StartShip[i]);
                    GameEnvironment.AddModsForShip(GameEnvironment.CurrentShip, i);
                }
            }
        }
        if (!GameEnvironment.CurrentShip) return;

        GameObject go = Instantiate(GameEnvironment.CurrentShip, transform.position, transform.rotation);
        go.name = GameEnvironment.CurrentShip.name;
        // The ship travels with the camera.
        go.transform.parent = CameraSlider.Instance ? CameraSlider.Instance.transform : transform;
        Ship = go.GetComponent<ShipContol>();
    }

    /// <summary>
    /// Called by the ship's death sequence after an accepted revive: the ship comes back with its
    /// shield up and stays indestructible for its TimeOfIndestructible.
    /// </summary>
    public void Revive()
    {
        ShipContol ship = ShipContol.Instance ? ShipContol.Instance : Ship;
        if (!ship) return;
        ship.gameObject.SetActive(true);
        ship._shild = ship.Shild;
        ship.IDDQD = true;
        StartCoroutine(Indestructible(ship));
    }

    IEnumerator Indestructible(ShipContol ship)
    {
        yield return new WaitForSeconds(ship.TimeOfIndestructible);
        if (ship) ship.IDDQD = false;
    }
}
