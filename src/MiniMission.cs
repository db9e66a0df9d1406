/*
 * A single stage mini-mission. Target picks the StageEnviroment counter it follows, and Type
 * decides whether progress starts over each run (OneTime) or adds up across runs (AllTime).
 * EnableCheck subscribes Check to the change event of that counter. When Check sees the threshold
 * reached, it fills in and shows the completion panel and then unsubscribes. After a run,
 * UpdateProgress stores the counter into Progress, and CurrentProgress combines the live counter
 * with that stored value for display. SpendCoins, CollectMod, PlaySurvival, DoCoreMod and
 * PlayAllert have no event here, so Check never fires for them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MiniMission
{
    /// <summary>
    /// Built by EvalID from Target and Type, so it goes stale if either changes later without
    /// another EvalID call.
    /// </summary>
    public string Id;
    public int idx;
    public Challenge Target;
    public ChallengeType Type;
    public int Count;
    public int Progress;
    public int SkipCoins;
    public int SkipCrystal;

    /// <summary>
    /// Задание в миниквесте по одиночному разу или постоянному разу
    /// На основе этих заданий выбираются миниквесты
    /// </summary>
    public MiniMission()
    {
        // With these defaults EvalID produces "CC".
        Target = Challenge.CollectCoins;
        Type = ChallengeType.OneTime;
        EvalID();
    }
    /// <summary>
    /// Определяем ID для задания
    /// </summary>
    public void EvalID()
    {
        // A Target with no case below leaves the letter empty.
        string id = string.Empty;
        switch (Target)
        {
            case Challenge.SpendCoins:
                id = "A";
                break;
            case Challenge.DestroyEnemy:
                id = "B";
                break;
            case Challenge.CollectCoins:
                id = "C";
                break;
            case Challenge.ReachDistance:
                id = "D";
                break;
            case Challenge.UseReviv:
                id = "E";
                break;
            case Challenge.CollectMod:
                id = "F";
                break;
            case Challenge.CollectGreen:
                id = "G";
                break;
            case Challenge.PlaySurvival:
                id = "H";
                break;
            case Challenge.DoCoreMod:
                id = "I";
                break;
            case Challenge.UseDistanceBust:
                id = "J";
                break;
            case Challenge.UseCoinsMagnet:
                id = "K";
                break;
            case Challenge.Die:
                id = "L";
                break;
            case Challenge.PlayAllert:
                id = "M";
                break;
            case Challenge.CollectRed:
                id = "R";
                break;
            case Challenge.CollectYellow:
                id = "Y";
                break;
            case Challenge.KillTheBoss:
                id = "N";
                break;
        }

        string type = string.Empty;
        switch (Type)
        {
            case ChallengeType.OneTime:
                // A one-time mission repeats its letter and an all-time mission adds "X". For
                // example, a one-time DestroyEnemy mission gets "BB" and an all-time one gets
                // "BX".
                type = id;
                break;
            case ChallengeType.AllTime:
                type = "X";
                break;
        }

        // Two characters for every Target handled above, such as "RX" for an all-time CollectRed
        // mission.
        Id = id + type;
    }
    /// <summary>
    /// Получить описание для миниквеста
    /// </summary>
    /// <returns>Описание</returns>
    public string GetDescription()
    {
        string resDesc = string.Empty;
        // Builds a text key such as "Description_C_OneTime", which is then looked up below.
        string type = Type == ChallengeType.OneTime ? "_OneTime" : "_AllTime";

        switch (Target)
        {
            case Challenge.SpendCoins:
                resDesc = "Description_A" + type;
                break;
            case Challenge.DestroyEnemy:
                resDesc = "Description_B" + type;
                break;
            case Challenge.CollectCoins:
                resDesc = "Description_C" + type;
                break;
            case Challenge.ReachDistance:
                resDesc = "Description_D" + type;
                break;
            case Challenge.UseReviv:
                resDesc = "Description_E" + type;
                break;
            case Challenge.CollectMod:
                resDesc = "Description_F" + type;
                break;
            case Challenge.CollectGreen:
                resDesc = "Description_G" + type;
                break;
            case Challenge.PlaySurvival:
                resDesc = "Description_H" + type;
                break;
            case Challenge.DoCoreMod:
                resDesc = "Description_I" + type;
                break;
            case Challenge.UseDistanceBust:
                resDesc = "Description_J" + type;
                break;
            case Challenge.UseCoinsMagnet:
                resDesc = "Description_K" + type;
                break;
            case Challenge.Die:
                resDesc = "Description_L" + type;
                break;
            case Challenge.PlayAllert:
                resDesc = "Description_M" + type;
                break;
            case Challenge.CollectRed:
                resDesc = "Description_R" + type;
                break;
            case Challenge.CollectYellow:
                resDesc = "Description_Y" + type;
                break;
            case Challenge.KillTheBoss:
                resDesc = "Description_N" + type;
                break;
        }

        // The looked-up text is used as a format string, so a {0} placeholder in it receives
        // Count.
        resDesc = GameEnvironment.GetTextValue(resDesc);
        return string.Format(resDesc, Count);
    }
    /// <summary>
    /// Получить текущий прогресс
    /// </summary>
    /// <returns>Значение</returns>
    public int CurrentProgress()
    {
        // The returned value is the banked Progress plus the live stage counter, but a one-time
        // mission not yet done counts this run alone; targets with no counter here return only
        // Progress.
        int banked = Type == ChallengeType.OneTime && Progress < Count ? 0 : Progress;
        // SpendCoins breaks out of the switch and ends at the final return 0.
        switch (Target)
        {
            case Challenge.SpendCoins:
                break;
            case Challenge.DestroyEnemy:
                return StageEnviroment.DestroyEnemy + banked;
            case Challenge.CollectCoins:
                return StageEnviroment.Coins + banked;
            case Challenge.ReachDistance:
                return (int)StageEnviroment.Time + banked;
            case Challenge.UseReviv:
                return StageEnviroment.Reviv + banked;
            case Challenge.CollectMod:
                // This case does not read StageEnviroment.CoreMod, which getProgress uses for
                // CollectMod, so the value shown here only changes after UpdateProgress has stored
                // it.
                return Progress;
            case Challenge.CollectGreen:
                return StageEnviroment.GreenBall + banked;
            case Challenge.PlaySurvival:
                return Progress;
            case Challenge.DoCoreMod:
                return Progress;
            case Challenge.UseDistanceBust:
                return StageEnviroment.DistanceBoostOnStage + banked;
            case Challenge.UseCoinsMagnet:
                return StageEnviroment.CoinMagnet + banked;
            case Challenge.Die:
                return StageEnviroment.Die + banked;
            case Challenge.PlayAllert:
                return Progress;
            case Challenge.CollectRed:
                return StageEnviroment.RedBall + banked;
            case Challenge.CollectYellow:
                return StageEnviroment.YellowBall + banked;
            case Challenge.KillTheBoss:
                return StageEnviroment.KillBoss + banked;
        }
        // Reached by SpendCoins and by any Target not listed above.
        return 0;
    }
    /// <summary>
    /// Включить проверку мини-миссий в игре
    /// </summary>
    internal void EnableCheck()
    {
        switch (Target)
        {
            case Challenge.SpendCoins:
                break;
            case Challenge.DestroyEnemy:
                // Event handlers combine, so calling EnableCheck twice without DisableCheck makes
                // Check run twice on each change.
                StageEnviroment.OnDestroyEnemyChange += new OnChange(Check);
                break;
            case Challenge.CollectCoins:
                StageEnviroment.OnCoinsChange += new OnChange(Check);
                break;
            case Challenge.ReachDistance:
                StageEnviroment.OnTimeChange += new OnChange(Check);
                break;
            case Challenge.UseReviv:
                StageEnviroment.OnRevivChange += new OnChange(Check);
                break;
            case Challenge.CollectMod:
                break;
            case Challenge.CollectGreen:
                StageEnviroment.OnGreenBallChange += new OnChange(Check);
                break;
            case Challenge.PlaySurvival:
                break;
            case Challenge.DoCoreMod:
                break;
            case Challenge.UseDistanceBust:
                StageEnviroment.OnDistanceBoostChange += new OnChange(Check);
                break;
            case Challenge.UseCoinsMagnet:
                StageEnviroment.OnCoinMagnetChange += new OnChange(Check);
                break;
            case Challenge.Die:
                StageEnviroment.OnDieChange += new OnChange(Check);
                break;
            case Challenge.PlayAllert:
                break;
            case Challenge.CollectRed:
                StageEnviroment.OnRedBallChange += new OnChange(Check);
                break;
            case Challenge.CollectYellow:
                StageEnviroment.OnYellowBallChange += new OnChange(Check);
                break;
            case Challenge.KillTheBoss:
                StageEnviroment.OnKillBossChange += new OnChange(Check);
                break;
        }
    }
    /// <summary>
    /// Выключить проверку мини-миссий в игре
    /// </summary>
    internal void DisableCheck()
    {
        switch (Target)
        {
            case Challenge.SpendCoins:
                break;
            case Challenge.DestroyEnemy:
                // Removal with a new delegate works because delegates compare equal by target and
                // method; each call removes one subscription.
                StageEnviroment.OnDestroyEnemyChange -= new OnChange(Check);
                break;
            case Challenge.CollectCoins:
                StageEnviroment.OnCoinsChange -= new OnChange(Check);
                break;
            case Challenge.ReachDistance:
                StageEnviroment.OnTimeChange -= new OnChange(Check);
                break;
            case Challenge.UseReviv:
                StageEnviroment.OnRevivChange -= new OnChange(Check);
                break;
            case Challenge.CollectMod:
                break;
            case Challenge.CollectGreen:
                StageEnviroment.OnGreenBallChange -= new OnChange(Check);
                break;
            case Challenge.PlaySurvival:
                break;
            case Challenge.DoCoreMod:
                break;
            case Challenge.UseDistanceBust:
                StageEnviroment.OnDistanceBoostChange -= new OnChange(Check);
                break;
            case Challenge.UseCoinsMagnet:
                StageEnviroment.OnCoinMagnetChange -= new OnChange(Check);
                break;
            case Challenge.Die:
                StageEnviroment.OnDieChange -= new OnChange(Check);
                break;
            case Challenge.PlayAllert:
                break;
            case Challenge.CollectRed:
                StageEnviroment.OnRedBallChange -= new OnChange(Check);
                break;
            case Challenge.CollectYellow:
                StageEnviroment.OnYellowBallChange -= new OnChange(Check);
                break;
            case Challenge.KillTheBoss:
                StageEnviroment.OnKillBossChange -= new OnChange(Check);
                break;
        }
    }
    /// <summary>
    /// Проверяем текущий прогресс
    /// </summary>
    /// <param name="val">Текущий прогресс</param>
    private void Check(int val)
    {
        // val is the stage counter after a change; an all-time mission adds the runs already
        // banked toward Count, a one-time mission counts this run alone.
        if (val + (Type == ChallengeType.OneTime ? 0 : Progress) >= Count)
        {
            // Unity's bool conversion is false when the instance is null or destroyed, so outside
            // the game screen the mission still unsubscribes but shows nothing.
            if (GameGUI.Instance)
            {
                GameGUI.Instance.MissionComplete.Description = GetDescription();
                GameGUI.Instance.MissionComplete.gameObject.SetActive(true);
            }
            // Unsubscribing here keeps the panel from appearing again on later counter changes
            // during the same run.
            DisableCheck();
        }
    }
    /// <summary>
    /// Обновить прогресс
    /// </summary>
    /// <returns></returns>
    internal int UpdateProgress()
    {
        // A finished mission stays frozen, so later runs cannot change its stored value.
        if (Progress >= Count)
        {
            return Progress;
        }

        int proc = getProgress();

        if (Type == ChallengeType.OneTime)
        {
            // A one-time mission takes this run's counter in place of the old value. Example:
            // Count 50, stored 30, this run 20 gives Progress 20.
            Progress = proc;
        }
        else
        {
            // An all-time mission adds this run to the total. Example: stored 30 plus this run 20
            // gives 50, which reaches a Count of 50.
            Progress = Progress + proc;
        }

        return Progress;
    }
    /// <summary>
    /// Получить значение прогресса
    /// </summary>
    /// <returns></returns>
    private int getProgress()
    {
        // Targets with no counter give 0, so an all-time total stays where it is and a one-time
        // value falls to 0.
        int prog = 0;
        
        switch (Target)
        {
            case Challenge.SpendCoins:
                prog = 0;
                break;
            case Challenge.DestroyEnemy:
                prog = StageEnviroment.DestroyEnemy;
                break;
            case Challenge.CollectCoins:
                prog = StageEnviroment.Coins;
                break;
            case Challenge.ReachDistance:
                prog = (int)StageEnviroment.Time;
                break;
            case Challenge.UseReviv:
                prog = StageEnviroment.Reviv;
                break;
            case Challenge.CollectMod:
                prog = StageEnviroment.CoreMod;
                break;
            case Challenge.CollectGreen:
                prog = StageEnviroment.GreenBall;
                break;
            case Challenge.PlaySurvival:
                prog = 0;
                break;
            case Challenge.DoCoreMod:
                prog = 0;
                break;
            case Challenge.UseDistanceBust:
                prog = StageEnviroment.DistanceBoostOnStage;
                break;
            case Challenge.UseCoinsMagnet:
                prog = StageEnviroment.CoinMagnet;
                break;
            case Challenge.Die:
                prog = StageEnviroment.Die;
                break;
            case Challenge.PlayAllert:
                prog = 0;
                break;
            case Challenge.CollectRed:
                prog = StageEnviroment.RedBall;
                break;
            case Challenge.CollectYellow:
                prog = StageEnviroment.YellowBall;
                break;
            case Challenge.KillTheBoss:
                prog = StageEnviroment.KillBoss;
                break;
        }

        return prog;
    }
}
