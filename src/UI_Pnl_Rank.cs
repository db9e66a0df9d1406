using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rank widget: the rank number, its chevron and the points toward the next rank
/// (GameEnvironment.PointOnRank points a rank). The enabled widget is Instance.
/// </summary>
public class UI_Pnl_Rank : MonoBehaviour
{
    public static UI_Pnl_Rank Instance;

    public Text Rank;               //Номер звания
    public Image Shevron;           //Шеврон звания
    public Image Progress;          //Полоска очков до следующего звания
    public Text Points;             //Очки до следующего звания, "3/5"
    public GameObject NewRank;      //Эффект нового звания

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// The rank follows the stages' finished missions: it is worked out again here and shown.
    /// </summary>
    public void UpdateData()
    {
        GameEnvironment.Rank = GameEnvironment.CalcRank();
        SetRank(GameEnvironment.Rank, GameEnvironment.CalcRankProgress(GameEnvironment.Rank));
    }

    public void SetRank(int rank, int progress)
    {
        if (Rank)
        {
            Rank.text = rank.ToString("00");
        }
        if (Shevron && GameEnvironment.DataBase && rank < GameEnvironment.DataBase.Rank.Length)
        {
            Shevron.sprite = GameEnvironment.GetShevron(rank);
        }
        if (Progress)
        {
            Progress.fillAmount = progress / (float)GameEnvironment.PointOnRank;
        }
        if (Points)
        {
            Points.text = progress + "/" + GameEnvironment.PointOnRank;
        }
    }

    /// <summary>
    /// A rank just reached: shown with no points yet, with the new-rank effect.
    /// </summary>
    public void SetNewRank(int rank)
    {
        SetRank(rank, 0);
        if (NewRank)
        {
            NewRank.SetActive(false);
            NewRank.SetActive(true);
        }
    }
}
