using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player info window: rank, its chevron, scores and kills. Start is public so the login
/// window can refresh it after the player signs in.
/// </summary>
public class UI_Wnd_PlayerInfo : MonoBehaviour
{
    public static UI_Wnd_PlayerInfo Instance;

    public Text Rank;
    public Image Shevron;
    public Text Scores;
    public Text Kills;
    public GameObject RegLogPref;

    public void Start()
    {
        Instance = this;
        if (Rank)
        {
            Rank.text = GameEnvironment.Rank.ToString();
        }
        if (Shevron)
        {
            Shevron.sprite = GameEnvironment.GetShevron(GameEnvironment.Rank);
        }
        if (Scores)
        {
            Scores.text = GameEnvironment.Scores.ToString();
        }
        if (Kills)
        {
            Kills.text = GameEnvironment.KillCount.ToString();
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void RegLog()
    {
        Instantiate(RegLogPref);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
