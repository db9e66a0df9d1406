using System;
using UnityEngine;
using Heyzap;

/// <summary>
/// The rewarded-video ladder of the shop (GameDB.AdsTime). View number Current pays Coins[Current]
/// and can be watched once Delays[Current] seconds have passed since the last view (LastShow);
/// after the last step the ladder starts again from step 0. Current and LastShow are kept in
/// PlayerPrefs by GameEnvironment.Save.
/// </summary>
[Serializable]
public class AdsTimeLine
{
    public int Current;                 //Номер следующего просмотра
    [NonSerialized]
    public DateTime LastShow;           //Время последнего досмотренного ролика

    public int[] Delays;                //Сколько секунд ждать после прошлого просмотра, по шагам
    public int[] Coins;                 //Награда за просмотр, по шагам

    /// <summary>
    /// Reports whether the shown video was watched to the end.
    /// </summary>
    public static event Action<bool> OnAdsShow;

    static bool showing;

    static AdsTimeLine Line
    {
        get { return GameEnvironment.DataBase ? GameEnvironment.DataBase.AdsTime : null; }
    }

    static int Step(AdsTimeLine line, int[] values)
    {
        if (values == null || values.Length == 0)
        {
            return -1;
        }
        return Mathf.Clamp(line.Current, 0, values.Length - 1);
    }

    /// <summary>
    /// Seconds until the next video may be watched; 0 or less means it may be watched now.
    /// </summary>
    public static int NextShowTime()
    {
        AdsTimeLine line = Line;
        if (line == null)
        {
            return 0;
        }
        int st = Step(line, line.Delays);
        if (st < 0)
        {
            return 0;
        }
        double passed = (DateTime.Now - line.LastShow).TotalSeconds;
        return (int)Math.Ceiling(line.Delays[st] - passed);
    }

    /// <summary>
    /// The reward of the next video.
    /// </summary>
    public static int NextShowCoins()
    {
        AdsTimeLine line = Line;
        if (line == null)
        {
            return 0;
        }
        int st = Step(line, line.Coins);
        return st < 0 ? 0 : line.Coins[st];
    }

    /// <summary>
    /// Shows a rewarded video. A video watched to the end moves the ladder one step on, starts the
    /// wait for the next one and reports true; a skipped or failed video, one asked for before
    /// its time, or none to show report false.
    /// </summary>
    public static void ShowAds()
    {
        if (Line == null || NextShowTime() > 0 || showing)
        {
            Report(false);
            return;
        }

        HZIncentivizedAd.AdDisplayListener listener = delegate (string state, string tag)
        {
            if (!showing)
            {
                return;
            }
            if (state.Equals("incentivized_result_complete"))
            {
                showing = false;
                AdsTimeLine line = Line;
                line.Current++;
                if (line.Delays == null || line.Current >= line.Delays.Length)
                {
                    line.Current = 0;
                }
                line.LastShow = DateTime.Now;
                HZIncentivizedAd.Fetch();
                Report(true);
            }
            else if (state.Equals("incentivized_result_incomplete") || state.Equals("failed") || state.Equals("hide"))
            {
                showing = false;
                HZIncentivizedAd.Fetch();
                Report(false);
            }
        };
        HZIncentivizedAd.SetDisplayListener(listener);

        if (!HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Fetch();
            Report(false);
            return;
        }
        showing = true;
        HZIncentivizedAd.Show();
    }

    static void Report(bool ok)
    {
        if (OnAdsShow != null)
        {
            OnAdsShow(ok);
        }
    }
}
