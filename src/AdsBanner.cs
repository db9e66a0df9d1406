using UnityEngine;
using Heyzap;

/// <summary>
/// The bottom banner ad while this object is enabled. Instance is set only while a banner is up,
/// so a rewarded video can hide it and show it again afterwards (UI_Btn_IAP_WatchADS). Players
/// who paid get no banner.
/// </summary>
public class AdsBanner : MonoBehaviour
{
    public static AdsBanner Instance;

    public string Position = "bottom";

    void OnEnable()
    {
        if (SKConst.loadSomeICript(SKConst.PayKey) == 1)
        {
            return;
        }
        Instance = this;
        HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = Position });
    }

    void OnDisable()
    {
        if (Instance != this)
        {
            return;
        }
        Instance = null;
        HZBannerAd.Hide();
    }
}
