/*
 * Static helpers flash the coin, crystal or energy indicators red or green on every top bar of
 * MainGUI that is currently active. The three bars are Top, TopCoCr and TopCoCrEn. The energy
 * helpers only touch Top and TopCoCrEn. Every helper returns at once when no MainGUI instance
 * exists, so they can be called from any scene.
 */
using UnityEngine;

public class UI_Pnl_Top : MonoBehaviour
{
    public UITopSplash Rank;
    public UITopSplash Coins;
    public UITopSplash Crystal;
    public UITopSplash Energy;

    void Start()
    {
    }

    /// <summary>
    /// Inactive bars are skipped so that only visible indicators flash.
    /// </summary>
    public static void CrystalRedShow()
    {
        if (!MainGUI.Instance)
            return;
        if (MainGUI.Instance.Top.gameObject.activeSelf)
            MainGUI.Instance.Top.Crystal.RedShow();
        if (MainGUI.Instance.TopCoCr.gameObject.activeSelf)
            MainGUI.Instance.TopCoCr.Crystal.RedShow();
        if (MainGUI.Instance.TopCoCrEn.gameObject.activeSelf)
            MainGUI.Instance.TopCoCrEn.Crystal.RedShow();

    }
    public static void CrystalGreenShow()
    {
        if (!MainGUI.Instance)
            return;
        if (MainGUI.Instance.Top.gameObject.activeSelf)
            MainGUI.Instance.Top.Crystal.GreenShow(false);
        if (MainGUI.Instance.TopCoCr.gameObject.activeSelf)
            MainGUI.Instance.TopCoCr.Crystal.GreenShow(false);
        if (MainGUI.Instance.TopCoCrEn.gameObject.activeSelf)
            MainGUI.Instance.TopCoCrEn.Crystal.GreenShow(false);
    }
    public static void CoinsRedShow()
    {
        if (!MainGUI.Instance)
            return;
        if (MainGUI.Instance.Top.gameObject.activeSelf)
            MainGUI.Instance.Top.Coins.RedShow();
        if (MainGUI.Instance.TopCoCr.gameObject.activeSelf)
            MainGUI.Instance.TopCoCr.Coins.RedShow();
        if (MainGUI.Instance.TopCoCrEn.gameObject.activeSelf)
            MainGUI.Instance.TopCoCrEn.Coins.RedShow();
    }
    /// <summary>
    /// Unlike the other helpers, this also asks MainGUI to refresh its data after the green flash.
    /// </summary>
    public static void CoinsGreenShow()
    {
        if (!MainGUI.Instance)
            return;
        if (MainGUI.Instance.Top.gameObject.activeSelf)
            MainGUI.Instance.Top.Coins.GreenShow(false);
        if (MainGUI.Instance.TopCoCr.gameObject.activeSelf)
            MainGUI.Instance.TopCoCr.Coins.GreenShow(false);
        if (MainGUI.Instance.TopCoCrEn.gameObject.activeSelf)
            MainGUI.Instance.TopCoCrEn.Coins.GreenShow(false);
        MainGUI.Instance.UpdateData();
    }
    internal static void EnergyRedShow()
    {
        if (!MainGUI.Instance)
            return;
        if (MainGUI.Instance.Top.gameObject.activeSelf)
            MainGUI.Instance.Top.Energy.RedShow();
        if (MainGUI.Instance.TopCoCrEn.gameObject.activeSelf)
            MainGUI.Instance.TopCoCrEn.Energy.RedShow();
    }
    internal static void EnergyGreenShow()
    {
        if (!MainGUI.Instance)
            return;
        if (MainGUI.Instance.Top.gameObject.activeSelf)
            MainGUI.Instance.Top.Energy.GreenShow(false);
        if (MainGUI.Instance.TopCoCrEn.gameObject.activeSelf)
            MainGUI.Instance.TopCoCrEn.Energy.GreenShow(false);
    }
}
