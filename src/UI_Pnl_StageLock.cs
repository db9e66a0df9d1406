/*
 * Shows the rank needed to unlock a stage. The number is padded to two digits, so 7 becomes "07",
 * and the matching chevron sprite is shown at native size.
 */
using System;
using uScript;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UI_Pnl_StageLock : MonoBehaviour
{
    public Text Rank;
    public Image Shevron;

    public void SetRank(int rank)
    {
        Rank.text = rank.ToString("00");
        Shevron.sprite = GameEnvironment.GetShevron(rank);
        Shevron.SetNativeSize();
        GC.Collect();
    }
}
