using System;
using UnityEngine;

/// <summary>
/// Decides what the results window shows on its way out: once, on the RateUsOn-th results, the
/// rate-us prompt; to players who never paid, the sale banner every BanerEvery-th results and an
/// interstitial every AdsEvery-th. At most one per results window, nothing when offline. The count
/// of results windows is kept in PlayerPrefs.
/// </summary>
public static class AdsFinalCheck
{
    public static event Action onHHBanerToShow;
    public static event Action onRateUsToShow;
    public static event Action onAdsToShow;

    public static int RateUsOn = 3;
    public static int BanerEvery = 5;
    public static int AdsEvery = 3;

    public static void ShowAds()
    {
        int count = PlayerPrefs.GetInt("FinalCheckCount", 0) + 1;
        PlayerPrefs.SetInt("FinalCheckCount", count);

        if (!CheckInternet.getInternetConnect())
        {
            return;
        }

        if (count >= RateUsOn && PlayerPrefs.GetInt("RateUsShown", 0) == 0)
        {
            PlayerPrefs.SetInt("RateUsShown", 1);
            if (onRateUsToShow != null)
            {
                onRateUsToShow();
            }
            return;
        }

        // Платившим игрокам реклама не показывается
        if (SKConst.loadSomeICript(SKConst.PayKey) == 1)
        {
            return;
        }

        if (count % BanerEvery == 0)
        {
            if (onHHBanerToShow != null)
            {
                onHHBanerToShow();
            }
            return;
        }

        if (count % AdsEvery == 0)
        {
            if (onAdsToShow != null)
            {
                onAdsToShow();
            }
        }
    }
}
