/*
 * Drives the survival-mode button. It shows a lock with the required rank while the player's rank
 * is too low, unless all stages are unlocked. It keeps the title localized when the language
 * changes.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class UI_StBtn : MonoBehaviour
{
    public UI_Pnl_StageLock Lock;
    public UITopSplash Splash;
    public Button Btn;
    public Text Title;

    int rank;
    bool lockStage;

    public void Start()
    {
        rank = GameEnvironment.DataBase.Survival.MinRank;
        Lock.SetRank(rank);
        Title.text = GameEnvironment.GetTextValue(GameEnvironment.DataBase.Survival.Title);
        GameEnvironment.Translator.OnChangeLanguage += new ChangeLanguageEventHandler(Translate);


    }

    public void OnDestroy()
    {
        // Removing a new delegate for the same method and target unsubscribes the one added in
        // Start.
        GameEnvironment.Translator.OnChangeLanguage -= new ChangeLanguageEventHandler(Translate);
    }

    public void Translate(LanguageManager lm)
    {
        Title.text = GameEnvironment.GetTextValue(GameEnvironment.DataBase.Survival.Title);
    }

    public void FixedUpdate()
    {
        // Acts only when the lock state changes, so the click listener is added or removed once.
        // Example: MinRank 5 and player rank 3 locks the button, and reaching rank 5 unlocks it.
        if (lockStage != (GameEnvironment.Rank < rank && !GameEnvironment.UnlockStages))
        {
            lockStage = (GameEnvironment.Rank < rank && !GameEnvironment.UnlockStages);
            Lock.gameObject.SetActive(lockStage);
            if (lockStage)
                Btn.onClick.AddListener(OnClick);
            else
                Btn.onClick.RemoveListener(OnClick);

        }
    }

    /// <summary>
    /// A click on a locked button flashes the rank indicators red.
    /// </summary>
    public void OnClick()
    {
        MainGUI.Instance.Top.Rank.RedShow();
        Splash.RedShow();
    }
}
