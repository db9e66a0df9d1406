using Heyzap;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Revive offer shown by the dying ship (GameGUI.Revive). The ship's death sequence waits while
/// GameGUI.isPaused is set: accepting fills the ship's hull before clearing it, so the ship comes
/// back; refusing only clears it, so the run ends.
/// </summary>
public class UI_Pnl_Revive : MonoBehaviour
{
    public Text Price;
    public GameObject FreeLabel;
    public Button AdsButton;
    public PlaySound ReviveSound;

    public void OnEnable()
    {
        int price = GetPrice();
        if (Price) Price.text = price.ToString();
        if (FreeLabel) FreeLabel.SetActive(price == 0);
        if (AdsButton) AdsButton.gameObject.SetActive(price > 0 && CheckInternet.getInternetConnect());
    }

    public int GetPrice()
    {
        return StageEnviroment.FreeRevive ? 0 : GameEnvironment.CoinsForRevivAds;
    }

    /// <summary>
    /// Pays the price in coins; with too few coins nothing happens.
    /// </summary>
    public void Accept()
    {
        int price = GetPrice();
        if (GameEnvironment.Coins < price) return;
        GameEnvironment.Coins -= price;
        StageEnviroment.FreeRevive = false;
        Revive();
    }

    /// <summary>
    /// A watched rewarded video pays for the revive.
    /// </summary>
    public void WatchAds()
    {
        HZIncentivizedAd.AdDisplayListener listener = delegate (string state, string tag)
        {
            if (state.Equals("incentivized_result_complete") && gameObject.activeSelf)
            {
                Revive();
            }
        };
        HZIncentivizedAd.SetDisplayListener(listener);
        HZIncentivizedAd.Fetch();
        if (HZIncentivizedAd.IsAvailable())
        {
            HZIncentivizedAd.Show();
        }
        else if (AdsButton)
        {
            AdsButton.gameObject.SetActive(false);
        }
    }

    public void Refuse()
    {
        Close();
    }

    void Revive()
    {
        ShipContol ship = ShipContol.Instance;
        if (ship)
        {
            ship._health = ship.Health;
        }
        if (ReviveSound) ReviveSound.Play();
        Close();
    }

    void Close()
    {
        gameObject.SetActive(false);
        Time.timeScale = 1f;
        GameGUI.isPaused = false;
    }
}
