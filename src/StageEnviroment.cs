using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State of the current run: the counters the missions and achievements read, and the run's result.
/// Every counter that a mission can watch raises its On...Change event with the new value.
/// </summary>
public static class StageEnviroment
{
    public static event OnChange OnCoinsChange;
    public static event OnChange OnDestroyEnemyChange;
    public static event OnChange OnTimeChange;
    public static event OnChange OnRevivChange;
    public static event OnChange OnDieChange;
    public static event OnChange OnGreenBallChange;
    public static event OnChange OnYellowBallChange;
    public static event OnChange OnRedBallChange;
    public static event OnChange OnCoinMagnetChange;
    public static event OnChange OnDistanceBoostChange;
    public static event OnChange OnKillBossChange;

    // The stage being played (set by StartLevel from the loaded level).
    public static StageInfoData Current;

    public static bool Win;
    public static bool Lose;
    // The next revive costs nothing (first run after the intro).
    public static bool FreeRevive;

    public static int Scores;
    public static int Crystals;
    public static int Energy;
    public static int CoreMod;

    // Special loot picked up during the run; opened on the results window.
    public static List<SpecialLoot> Specials = new List<SpecialLoot>();

    static int coins;
    static int destroyEnemy;
    static float time;
    static int reviv;
    static int die;
    static int greenBall;
    static int yellowBall;
    static int redBall;
    static int coinMagnet;
    static int distanceBoost;
    static int killBoss;

    public static int Coins
    {
        get { return coins; }
        set { coins = value; if (OnCoinsChange != null) OnCoinsChange(coins); }
    }

    public static int DestroyEnemy
    {
        get { return destroyEnemy; }
        set { destroyEnemy = value; if (OnDestroyEnemyChange != null) OnDestroyEnemyChange(destroyEnemy); }
    }

    // Seconds flown in this run; the event gets whole seconds.
    public static float Time
    {
        get { return time; }
        set { time = value; if (OnTimeChange != null) OnTimeChange((int)time); }
    }

    public static int Reviv
    {
        get { return reviv; }
        set { reviv = value; if (OnRevivChange != null) OnRevivChange(reviv); }
    }

    public static int Die
    {
        get { return die; }
        set { die = value; if (OnDieChange != null) OnDieChange(die); }
    }

    public static int GreenBall
    {
        get { return greenBall; }
        set { greenBall = value; if (OnGreenBallChange != null) OnGreenBallChange(greenBall); }
    }

    public static int YellowBall
    {
        get { return yellowBall; }
        set { yellowBall = value; if (OnYellowBallChange != null) OnYellowBallChange(yellowBall); }
    }

    public static int RedBall
    {
        get { return redBall; }
        set { redBall = value; if (OnRedBallChange != null) OnRedBallChange(redBall); }
    }

    public static int CoinMagnet
    {
        get { return coinMagnet; }
        set { coinMagnet = value; if (OnCoinMagnetChange != null) OnCoinMagnetChange(coinMagnet); }
    }

    public static int DistanceBoostOnStage
    {
        get { return distanceBoost; }
        set { distanceBoost = value; if (OnDistanceBoostChange != null) OnDistanceBoostChange(distanceBoost); }
    }

    public static int KillBoss
    {
        get { return killBoss; }
        set { killBoss = value; if (OnKillBossChange != null) OnKillBossChange(killBoss); }
    }

    /// <summary>
    /// Clears the run before the next one. The mission checks of the last run are dropped too;
    /// the new run subscribes its own. Current stays: the caller still reads it.
    /// </summary>
    public static void Reset()
    {
        OnCoinsChange = null;
        OnDestroyEnemyChange = null;
        OnTimeChange = null;
        OnRevivChange = null;
        OnDieChange = null;
        OnGreenBallChange = null;
        OnYellowBallChange = null;
        OnRedBallChange = null;
        OnCoinMagnetChange = null;
        OnDistanceBoostChange = null;
        OnKillBossChange = null;

        Win = false;
        Lose = false;
        FreeRevive = false;
        Scores = 0;
        Crystals = 0;
        Energy = 0;
        CoreMod = 0;
        Specials = new List<SpecialLoot>();

        coins = 0;
        destroyEnemy = 0;
        time = 0;
        reviv = 0;
        die = 0;
        greenBall = 0;
        yellowBall = 0;
        redBall = 0;
        coinMagnet = 0;
        distanceBoost = 0;
        killBoss = 0;
    }

    public static void MissionCountersLog()
    {
        Debug.Log(string.Format("Stage {0}: Win={1} Lose={2} Time={3:F1} Scores={4} Coins={5} Crystals={6} Energy={7} DestroyEnemy={8} Die={9} Reviv={10} Green={11} Yellow={12} Red={13} CoinMagnet={14} DistanceBoost={15} KillBoss={16} CoreMod={17} Specials={18}",
            Current != null ? Current.Id : "-", Win, Lose, time, Scores, coins, Crystals, Energy, destroyEnemy, die, reviv,
            greenBall, yellowBall, redBall, coinMagnet, distanceBoost, killBoss, CoreMod, Specials.Count));
    }
}
