/*
 * A leaderboard row. If no "me" object is assigned, enabling it removes only this component and
 * leaves the GameObject in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Pnl_LeaderBoard : MonoBehaviour
{
    public int Idx;
    public Text Nom;
    public Text Rank;
    public Text Name;
    public Text Scores;
    public GameObject me;

    public void OnEnable()
    {
        if (!me)
        {
            Object.DestroyImmediate(this);
        }
    }

    public void UpdateInfo()
    {
    }
}
